using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;
using Cynorix.Dtm.Network;

namespace SydaRio.DtmManager.Custom
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Holds information about a child DTM.
    /// </summary>
    /// <typeparam name="TDeviceAddress">The address type used by the protocol.</typeparam>
    public class CustomChildDtmInfo<TDeviceAddress>
        where TDeviceAddress : ProtocolDeviceAddress
    {
        /// <summary>
        /// Load reads exactly this many bytes for the tag, so it must match the length of
        /// Guid.ToByteArray written by Save.
        /// </summary>
        private const int ByteCountOfGuid = 16;
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomChildDtmInfo{TDeviceAddress}" /> class.
        /// </summary>
        public CustomChildDtmInfo()
            : this(new Guid(new byte[ByteCountOfGuid]), string.Empty, default(TDeviceAddress), string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomChildDtmInfo{TDeviceAddress}"/> class.
        /// </summary>
        /// <param name="systemTag">The system tag identifying the child DTM.</param>
        /// <param name="channelId">The identifier of the communication channel used by the child DTM.</param>
        /// <param name="deviceAddress">The device address used by the child DTM.</param>
        /// <param name="productName">The product name displayed by the child DTM.</param>
        public CustomChildDtmInfo(Guid systemTag, string channelId, TDeviceAddress deviceAddress, string productName)
        {
            // The parameterless constructor delegates here; CustomChildList needs it through its
            // new() constraint and then calls Load.
            this.SystemTag = systemTag;
            this.ChannelId = channelId;
            this.DeviceAddress = deviceAddress;
            this.ProductName = productName;
        }

        /// <summary>
        /// Gets the system tag identifying the child DTM.
        /// </summary>
        public Guid SystemTag
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the identifier of the communication channel used by the child DTM.
        /// </summary>
        public string ChannelId
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the device address used by the child DTM.
        /// </summary>
        public TDeviceAddress DeviceAddress
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the product name displayed by the child DTM.
        /// </summary>
        public string ProductName
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the serial number.
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Loads the instance from a binary reader.
        /// </summary>
        /// <param name="reader">The binary reader to load from.</param>
        public virtual void Load(BinaryReader reader)
        {
            // Load must read the fields in the same order and encoding that Save writes them: tag
            // bytes, flagged channel id, address type name, known-type block and address XML, then
            // flagged product name and serial number. Changing one side alone breaks lists already
            // stored.
            byte[] guidBytes = reader.ReadBytes(ByteCountOfGuid);
            SystemTag = new Guid(guidBytes);
            // A boolean flag comes before each optional string so null survives the round trip,
            // because BinaryWriter.Write(string) rejects null.
            bool hasValue = reader.ReadBoolean();
            ChannelId = hasValue ? reader.ReadString() : null;
            // Save writes an empty type name for a null address, and no known-type block or XML
            // follows it.
            var deviceAddressTypeString = reader.ReadString();
            if (!string.IsNullOrEmpty(deviceAddressTypeString))
            {
                // The binder limits the binary known-type block to type descriptions.
                var formatter = new BinaryFormatter { AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple, Binder = new KnownTypesBinder() };
                var knownTypes = (IEnumerable<Type>)formatter.Deserialize(reader.BaseStream);
                // If the saved assembly-qualified name no longer resolves, GetType returns null
                // and building the serializer throws.
                var deviceAddressType = Type.GetType(deviceAddressTypeString);
                var deviceAddressData = reader.ReadString();
                // The saved concrete type is used, not TDeviceAddress, so a derived address type
                // is read back as itself.
                this.DeviceAddress = Deserialize<TDeviceAddress>(deviceAddressType, knownTypes, deviceAddressData);
            }
            else
            {
                DeviceAddress = default(TDeviceAddress);
            }

            hasValue = reader.ReadBoolean();
            ProductName = hasValue ? reader.ReadString() : null;

            hasValue = reader.ReadBoolean();
            SerialNumber = hasValue ? reader.ReadString() : null;
        }

        /// <summary>
        /// Saves the instance to a binary writer.
        /// </summary>
        /// <param name="writer">The binary writer to save to.</param>
        public virtual void Save(BinaryWriter writer)
        {
            writer.Write(this.SystemTag.ToByteArray());
            if (this.ChannelId == null)
            {
                writer.Write(false);
            }
            else
            {
                writer.Write(true);
                writer.Write(this.ChannelId);
            }

            if (DeviceAddress != null)
            {
                // The runtime type name is stored so Load can rebuild the same concrete address
                // type.
                writer.Write(DeviceAddress.GetType().AssemblyQualifiedName);
                // The known-type list is written before the XML because Load needs it to build the
                // serializer that reads the XML.
                var knownTypes = CustomKnownTypesAnalyzer.GetKnownTypes(DeviceAddress);
                var formatter = new BinaryFormatter { AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple };
                formatter.Serialize(writer.BaseStream, knownTypes);
                // The XML is written as one length-prefixed string, which ReadString in Load reads
                // back whole.
                writer.Write(Serialize(DeviceAddress, knownTypes));
            }
            else
            {
                writer.Write(string.Empty);
            }

            if (this.ProductName == null)
            {
                writer.Write(false);
            }
            else
            {
                writer.Write(true);
                writer.Write(this.ProductName);
            }

            if (SerialNumber == null)
            {
                writer.Write(false);
            }
            else
            {
                writer.Write(true);
                writer.Write(this.SerialNumber);
            }
        }

        /// <summary>
        /// Changes the system tag.
        /// </summary>
        /// <param name="dtmSystemTag">The DTM system tag.</param>
        public void ChangeSystemTag(Guid dtmSystemTag)
        {
            this.SystemTag = dtmSystemTag;
        }

        /// <summary>
        /// Clears the serial number associated.
        /// </summary>
        public void ClearSerialNumberAssociated()
        {
            this.SerialNumber = null;
        }

        /// <summary>
        /// Uses the runtime type of obj so members of derived types are written; knownTypes covers
        /// objects held through base-typed members.
        /// </summary>
        private static string Serialize(object obj, IEnumerable<Type> knownTypes)
        {
            var builder = new StringBuilder();
            var serializer = new DataContractSerializer(obj.GetType(), knownTypes);

            using (var writer = new StringWriter(builder, CultureInfo.InvariantCulture))
            {
                using (var xmlWriter = XmlWriter.Create(writer))
                {
                    serializer.WriteObject(xmlWriter, obj);
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// type must be the type the XML was written with. The result is cast to T, so a type not
        /// assignable to T throws InvalidCastException.
        /// </summary>
        private static T Deserialize<T>(Type type, IEnumerable<Type> knownTypes, string xml)
            where T : class
        {
            T deserializedObject;
            using (TextReader textReader = new StringReader(xml))
            {
                using (XmlReader xmlReader = XmlReader.Create(textReader))
                {
                    var serializer = new DataContractSerializer(type, knownTypes);
                    deserializedObject = (T)serializer.ReadObject(xmlReader);
                }
            }

            return deserializedObject;
        }
    }
}
