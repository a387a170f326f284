/*
 * Holds a child DTM's system tag, channel id and typed device address, and writes or reads them to
 * a binary stream in a fixed order. That order is 16 raw GUID bytes, the channel string, then the
 * address serialized as a string with DataContractHelper. An empty string stands for no address,
 * and Load keeps the current address in that case.
 */
using Cynorix.Communication;
using Cynorix.Dtm.Network;
using SydaRio.DtmManager.Utils;
using System;
using System.IO;

namespace SydaRio.DtmManager.Communication
{
    public class ChildDtmInfo<TDeviceAddress> where TDeviceAddress : ProtocolDeviceAddress
    {
        /// <summary>
        /// The default address is null, since TDeviceAddress is constrained to a class type.
        /// </summary>
        public ChildDtmInfo() : this(new Guid(new byte[16]), string.Empty, default(TDeviceAddress))
        {
        }

        public ChildDtmInfo(Guid systemTag, string channelId, TDeviceAddress deviceAddress)
        {
            SystemTag = systemTag;
            ChannelId = channelId;
            DeviceAddress = deviceAddress;
        }

        public Guid SystemTag { get; private set; }

        public string ChannelId { get; private set; }

        public TDeviceAddress DeviceAddress { get; set; }

        public virtual void Load(BinaryReader reader)
        {
            var guidData = reader.ReadBytes(16);
            SystemTag = new Guid(guidData);
            ChannelId = reader.ReadString();

            var networkAddressString = reader.ReadString();
            if (!string.IsNullOrEmpty(networkAddressString))
            {
                DeviceAddress = DataContractHelper.Deserialize<TDeviceAddress>(networkAddressString);
            }
        }

        public virtual void Save(BinaryWriter writer)
        {
            writer.Write(SystemTag.ToByteArray());
            // A null channel id is written as an empty string, so it comes back empty, not null,
            // after Load.
            writer.Write(ChannelId ?? string.Empty);
            var networkAddressString = DeviceAddress != null ? DataContractHelper.Serialize(DeviceAddress) : string.Empty;
            writer.Write(networkAddressString);
        }

        public void ChangeSystemTag(Guid dtmSystemTag)
        {
            SystemTag = dtmSystemTag;
        }
    }
}
