/*
 * Manages child devices on a Modbus TCP channel. When a child is added, it is switched to Modbus
 * TCP as master and recorded in ChildList with its TCP address. When addresses are set, each new
 * address is worked out, written into the child's own network data and copied into ChildList. Each
 * child is fetched from the frame's topology with a blocking Begin/End GetDtm pair and disposed
 * after use. A child must be recorded by ChildAdded before SetChildrenAddresses handles it,
 * because that method looks it up in ChildList by system tag.
 */
using System;
using System.Linq;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.Network.Modbus;
using Fdt.Modbus;
using Telsarel.Core.Interfaces;

using Telsarel.Core.Properties;
namespace Telsarel.Core.Implementations
{
    public class CoreModbusTcpChildSubTopology : CoreChildSubTopology
    {
        public CoreModbusTcpChildSubTopology(ICoreDeviceModel coreDeviceModel)
            : base(coreDeviceModel)
        {
        }

        /// <summary>
        /// Places no limit on Modbus TCP children; every add request is accepted.
        /// </summary>
        protected override bool ValidateAddChild(string channelId, TypeInfo typeInfo,
            Guid dtmSystemTag)
        {
            return true;
        }

        protected override void ChildAdded(string channelId, TypeInfo typeInfo, Guid dtmSystemTag,
            Guid dtmSystemTagOfPredecessor)
        {
            // BeginGetDtm and EndGetDtm run back to back, so the call blocks until the frame
            // returns the child; the using block disposes it when done.
            using (var frameChild = CoreDeviceModel.DtmComponent.FrameApplication.Topology.EndGetDtm(
                       CoreDeviceModel.DtmComponent.FrameApplication.Topology.BeginGetDtm(dtmSystemTag, null,
                           null)))
            {
                // First throws if the child's type lists no Modbus TCP bus category, so only
                // children that support Modbus TCP get past this point.
                var busCategory =
                    typeInfo.BusCategories.First(id => id.ProtocolId == ModbusTCPInfo.ProtocolId);

                var startedProtocol = busCategory.Clone();
                startedProtocol.CommunicationType = BusCategory.CategoryType.Master;
                var networkData = frameChild.NetworkData;
                networkData.ActiveProtocols = new FdtList<BusCategory>(startedProtocol);

                var modbusAddressInfo = networkData.GetAddressInfo(startedProtocol.ProtocolId);
                // A child whose network data already holds a Modbus TCP address is recorded with
                // its first device address; one with no address info or an empty list falls
                // through to the loopback default 127.0.0.1.
                if (modbusAddressInfo != null && modbusAddressInfo.DeviceAddresses.Count != 0)
                {
                    var modbusAddress = modbusAddressInfo.Clone();
                    var childDtmInfo = new CoreChildDtmInfo(channelId, dtmSystemTag,
                        ((DeviceAddress<ModbusDeviceTcpAddress>)modbusAddress.DeviceAddresses[0]).ProtocolSpecificDeviceAddress,
                        frameChild.DtmSystemGuiLabel);

                    ChildList.Add(childDtmInfo);
                }
                else
                {
                    var childDtmInfo = new CoreChildDtmInfo(channelId, dtmSystemTag, new ModbusDeviceTcpAddress("127.0.0.1"), frameChild.DtmSystemGuiLabel);

                    ChildList.Add(childDtmInfo);
                }
            }
        }

        /// <summary>
        /// Builds a new result list with one entry per requested address, in input order; each
        /// entry is a clone tagged with the Modbus TCP protocol id, so the caller's entries keep
        /// their own protocol id and result fields.
        /// </summary>
        protected override FdtList<DeviceAddressInfo> SetChildrenAddresses(string channelId,
            FdtList<DeviceAddressInfo> addressList, SetDeviceAddressMethod setAddressMode,
            ProgressCallback progress)
        {
            var updatedList = new FdtList<DeviceAddressInfo>();
            foreach (var deviceAddressInfo in addressList)
            {
                var updatedAddressInfo = deviceAddressInfo.Clone();
                updatedAddressInfo.ProtocolId = ModbusTCPInfo.ProtocolId;

                var sysBusAddress =
                    GetChildDtmAddress(channelId, deviceAddressInfo, setAddressMode);

                // Writes the address into the child's network data and sets the entry's result;
                // the statement after it copies the same TCP address into the ChildList record
                // with that system tag, which must exist because Find yields null otherwise.
                SetAddressToChild(updatedAddressInfo, sysBusAddress);


                ((ModbusDeviceTcpAddress)ChildList
                    .Find(c => c.SystemTag == deviceAddressInfo.DtmSystemTag).DeviceAddress).TcpAddress =
                    sysBusAddress.TcpAddress;

                updatedList.Add(updatedAddressInfo);
            }
            return updatedList;
        }

        /// <summary>
        /// Reads the child's address info for the entry's protocol id, sets the TCP address of its
        /// first device address on a clone, and stores the clone back through SetAddressInfo; the
        /// entry then carries the new device address and an Ok result. A child with no info for
        /// that protocol gets NotOk and keeps its address.
        /// </summary>
        private void SetAddressToChild(DeviceAddressInfo deviceAddressInfo,
            ModbusDeviceTcpAddress newAddress)
        {
            using (var frameChild = CoreDeviceModel.DtmComponent.FrameApplication.Topology.EndGetDtm(
                       CoreDeviceModel.DtmComponent.FrameApplication.Topology.BeginGetDtm(deviceAddressInfo.DtmSystemTag
                           , null,
                           null)))
            {
                var address = frameChild.NetworkData.GetAddressInfo(deviceAddressInfo.ProtocolId);
                if (address != null)
                {
                    var clone = address.Clone();
                    ((DeviceAddress<ModbusDeviceTcpAddress>)clone.DeviceAddresses[0]).ProtocolSpecificDeviceAddress
                        .TcpAddress = newAddress.TcpAddress;

                    frameChild.NetworkData.SetAddressInfo(clone);
                    deviceAddressInfo.Address = clone.DeviceAddresses[0];
                    deviceAddressInfo.SettingResultInformation = DeviceAddressSettingResult.Ok;
                }
                else
                {
                    deviceAddressInfo.SettingResultInformation = DeviceAddressSettingResult.NotOk;
                }
            }
        }

        /// <summary>
        /// None and SetNext both keep the address already in the request, where the as cast gives
        /// null for a non-TCP Modbus address. AskUser opens a modal dialog and takes its first
        /// result parameter as the address, throwing ArgumentOutOfRangeException when none comes
        /// back, as any other mode does.
        /// </summary>
        private ModbusDeviceTcpAddress GetChildDtmAddress(string channelId, DeviceAddressInfo info,
            SetDeviceAddressMethod setAddressMode)
        {
            switch (setAddressMode)
            {
                case SetDeviceAddressMethod.None:
                    return ((DeviceAddress<ModbusDeviceAddress>)info.Address).ProtocolSpecificDeviceAddress as
                        ModbusDeviceTcpAddress;

                case SetDeviceAddressMethod.AskUser:
                    var result = CoreDeviceModel.DtmComponent.FrameApplication.FrameUi.EndOpenDtmUiModal(
                        CoreDeviceModel.DtmComponent.FrameApplication.FrameUi.BeginOpenDtmUiModal(
                            new UiFunction(4,
                                Resources.SetDeviceAddresLabel ?? "",
                                true, false), null, null));

                    if (result.ResultParameters != null && result.ResultParameters.Any())
                    {
                        return new ModbusDeviceTcpAddress(result.ResultParameters[0].Value);
                    }
                    else
                    {
                        throw new ArgumentOutOfRangeException("SetAddress");
                    }

                case SetDeviceAddressMethod.SetNext:
                    return ((DeviceAddress<ModbusDeviceAddress>)info.Address).ProtocolSpecificDeviceAddress as
                        ModbusDeviceTcpAddress;
            }

            throw new ArgumentOutOfRangeException("SetAddress");
        }
    }
}
