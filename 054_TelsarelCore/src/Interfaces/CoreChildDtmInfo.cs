/*
 * Serializable record of one child DTM under a channel: its instance name, system tag, channel id
 * and protocol device address, all with public setters.
 */
using Cynorix.Dtm.Network;
using Cynorix.Dtm.Network.Hart;
using Cynorix.Dtm.Network.Modbus;
using System;
using System.Runtime.Serialization;
using Telsarel.Datatypes.URSystemBus.Network;

namespace Telsarel.Core.Interfaces
{
    /// <summary>
    /// The KnownType attributes let the data contract serializer handle DeviceAddress when it holds
    /// a SystemBus, HART or Modbus TCP address.
    /// </summary>
    [DataContract]
    [KnownType(typeof(SystemBusDeviceAddress))]
    [KnownType(typeof(HartDeviceAddress))]
    [KnownType(typeof(ModbusDeviceTcpAddress))]
    public class CoreChildDtmInfo
    {
        public CoreChildDtmInfo(string channelId, Guid systemTag, ProtocolDeviceAddress address, string dtmInstanceName)
        {
            ChannelId = channelId;
            SystemTag = systemTag;
            DeviceAddress = address;
            DtmInstanceName = dtmInstanceName;
        }

        [DataMember]
        public string DtmInstanceName { get;set;}

        [DataMember]
        public Guid SystemTag { get; set; }

        [DataMember]
        public string ChannelId { get; set; }

        [DataMember]
        public ProtocolDeviceAddress DeviceAddress { get; set; }
    }


}
