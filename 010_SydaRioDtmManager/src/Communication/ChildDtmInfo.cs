using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using Cynorix.Dtm.Network;
using SydaRio.DtmManager.Utils;

namespace SydaRio.DtmManager.Communication
{
    /// <summary>
    /// Represents information about a child of Cbx200.
    /// </summary>
    /// <typeparam name="TDeviceAddress"> The type of device address. </typeparam>
    public class ChildDtmInfo<TDeviceAddress>
        where TDeviceAddress : ProtocolDeviceAddress  
    {
        /// <summary>
        /// A Guid is always 16 bytes. Load reads exactly this many bytes for the system tag, which
        /// matches what Save writes with ToByteArray.
        /// </summary>
        private const int ByteCountOfGuid = 16;

        /// <summary>
        /// Defines an empty instance of the <see cref="ChildDtmInfo{DeviceAddress}"/> class.
        /// </summary>
        public ChildDtmInfo()
            : this(new Guid(new byte[ByteCountOfGuid]), string.Empty, default(TDeviceAddress))
        {
        }

        /// <summary> Initializes an instance of the <see cref="ChildDtmInfo{DeviceAddress}"/> class.</summary>
        /// <param name="systemTag">The systemtag of the child DTM.</param>
        /// <param name="channelId">The channel ID.</param>
        /// <param name="deviceAddress">The device address.</param>
        public ChildDtmInfo(Guid systemTag, string channelId, TDeviceAddress deviceAddress)
        {
            this.SystemTag = systemTag; 
            this.ChannelId = channelId;
            this.DeviceAddress = deviceAddress;
        }

        /// <summary>
        /// Gets the system tag of the child device.
        /// </summary>
        public Guid SystemTag { get; private set; }

        /// <summary>
        /// Gets the child device's identifier.
        /// </summary>
        public string ChannelId { get; private set; }

        /// <summary>
        /// Gets or sets the child device's address.
        /// </summary>
        public TDeviceAddress DeviceAddress { get; set; }

        /// <summary>
        /// Loads instance properties from the specified <paramref name="reader"/>.
        /// </summary>
        /// <param name="reader">The <see cref="BinaryReader" />.</param>
        public virtual void Load(BinaryReader reader)
        {
            // load system tag
            byte[] bytes = reader.ReadBytes(ByteCountOfGuid);
            // ReadBytes returns fewer bytes at end of stream, and the Guid constructor then throws
            // ArgumentException, so a truncated record fails here.
            this.SystemTag = new Guid(bytes);

            // load channel ID
            bool hasChannelIdBeenSet = reader.ReadBoolean();
            // The flag keeps null apart from an empty string, because BinaryWriter.Write(string)
            // cannot write null. A false flag restores null.
            this.ChannelId = hasChannelIdBeenSet ? reader.ReadString() : null;

            // load DeviceAddress
            var deviceAddressTypeFullName = reader.ReadString();
            // Save writes an empty type name when DeviceAddress is null, and then no known-type
            // list or XML follows for this child.
            if (!string.IsNullOrEmpty(deviceAddressTypeFullName))
            {
                // The binder limits the persisted list to collections of Type, Type comparers and
                // the runtime holder used to serialize Type values. Any other type aborts the
                // load.
                var formatter = new BinaryFormatter { AssemblyFormat = FormatterAssemblyStyle.Simple, Binder = new KnownTypesBinder() };
                // The order must match Save: type name, then the known-type list, then the XML.
                var knownTypes = (IEnumerable<Type>)formatter.Deserialize(reader.BaseStream);
                var deviceAddressType = Type.GetType(deviceAddressTypeFullName);
                // Names that do not resolve, or that resolve to a type outside TDeviceAddress, are
                // rejected before any XML is read.
                if (deviceAddressType == null || !typeof(TDeviceAddress).IsAssignableFrom(deviceAddressType))
                {
                    throw new SerializationException("Unexpected device address type.");
                }
                var xml = reader.ReadString();
                // The known types are needed so that derived members inside the address round-trip
                // through the data contract.
                this.DeviceAddress = DataContractHelper.Deserialize<TDeviceAddress>(deviceAddressType, knownTypes, xml);
            }
            else
            {
                this.DeviceAddress = null;
            }
        }

        /// <summary>
        /// Saves the instance properties to the specified <paramref name="writer"/>.
        /// </summary>
        /// <param name="writer">The <see cref="BinaryWriter" />.</param>
        public virtual void Save(BinaryWriter writer)
        {
            // save system tag
            writer.Write(this.SystemTag.ToByteArray());

            // save channel ID
            if (this.ChannelId == null)
            {
                writer.Write(false);
            }
            else
            {
                writer.Write(true);
                writer.Write(this.ChannelId);
            }

            // save device address
            if (this.DeviceAddress != null)
            {
                // The assembly-qualified name lets Load resolve the concrete subclass. A non-empty
                // value also tells Load that a known-type list and XML follow.
                writer.Write(this.DeviceAddress.GetType().AssemblyQualifiedName);
                var knownTypes = KnownTypesAnalyzer.GetKnownTypes(this.DeviceAddress);
                var formatter = new BinaryFormatter { AssemblyFormat = FormatterAssemblyStyle.Simple };
                // The list goes into the underlying stream before the XML because Load needs it to
                // deserialize the address.
                formatter.Serialize(writer.BaseStream, knownTypes);
                writer.Write(DataContractHelper.Serialize(this.DeviceAddress, knownTypes));
            }
            else
            {
                // An empty name marks "no address". Load then sets DeviceAddress to null and reads
                // nothing more for this child.
                writer.Write(string.Empty);
            }
        }

        /// <summary>
        /// Changes the system tag (GUID) of the child to a new tag.
        /// </summary>
        /// <param name="dtmSystemTag">The new system tag.</param>
        public void ChangeSystemTag(Guid dtmSystemTag)
        {
            // Only the tag changes. ChannelId and DeviceAddress are kept. ChildList.Map uses this
            // when topology tags are remapped.
            this.SystemTag = dtmSystemTag;
        }

        // Restricts the persisted known type list to collections of types.
        private sealed class KnownTypesBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // The false argument means an unresolvable name returns null, which is rejected
                // below instead of throwing here.
                var type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null
                    || !(typeof(IEnumerable<Type>).IsAssignableFrom(type)
                         || typeof(IEqualityComparer<Type>).IsAssignableFrom(type)
                         || (type.Assembly == typeof(object).Assembly && type.FullName == "System.UnitySerializationHolder")))
                {
                    throw new SerializationException("Unexpected type in known type list: " + typeName);
                }

                return type;
            }
        }
    }
}
