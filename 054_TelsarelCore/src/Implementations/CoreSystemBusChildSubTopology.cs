/*
 * Manages child devices on a system bus channel, mirroring the Modbus TCP variant but with
 * one-byte bus addresses. Adding a child is refused once its channel already holds more than 63
 * children. An accepted child is switched to the system bus as master and recorded in ChildList
 * with its stored address, or with 1 if it has none. When addresses are set, each new address
 * comes from the request, the user or the lowest free address on the channel. It is written both
 * into the child's network data and into its ChildList records.
 */
using System;
using System.Linq;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Network;
using Fdt.Frame;
using Telsarel.Core.Implementations;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Properties;
using Telsarel.Datatypes.URSystemBus;
using Telsarel.Datatypes.URSystemBus.Network;

namespace Telsarel.Core.Implementations
{
    public class CoreSystemBusChildSubTopology : CoreChildSubTopology
    {
        public CoreSystemBusChildSubTopology(ICoreDeviceModel coreDeviceModel)
            : base(coreDeviceModel)
        {
        }

        protected override bool ValidateAddChild(string channelId, TypeInfo typeInfo,
            Guid dtmSystemTag)
        {
            // Counts the children already on the channel before the new one is added: with 63
            // present the add is allowed and with 64 it is refused, so a channel can hold 64.
            return ChildList.Count(childDtmInfo => childDtmInfo.ChannelId == channelId) <=
                   63;
        }

        protected override void ChildAdded(string channelId, TypeInfo typeInfo, Guid dtmSystemTag,
            Guid dtmSystemTagOfPredecessor)
        {
            using (var frameChild = CoreDeviceModel.DtmComponent.FrameApplication.Topology.EndGetDtm(
                       CoreDeviceModel.DtmComponent.FrameApplication.Topology.BeginGetDtm(dtmSystemTag, null,
                           null)))
            {
                // First throws if the child's type lists no system bus category.
                var busCategory =
                    typeInfo.BusCategories.First(
                        id => id.ProtocolId == SystemBusInfo.ProtocolId);

                var startedProtocol = busCategory.Clone();
                startedProtocol.CommunicationType = BusCategory.CategoryType.Master;
                var networkData = frameChild.NetworkData;
                networkData.ActiveProtocols = new FdtList<BusCategory>(startedProtocol);

                var sysBusAddressInfo = networkData.GetAddressInfo(startedProtocol.ProtocolId);

                // A stored, non-empty system bus address is reused; otherwise the child is
                // recorded with address 1.
                if (sysBusAddressInfo != null && sysBusAddressInfo.DeviceAddresses.Count != 0)
                {
                    var childDtmInfo = new CoreChildDtmInfo(channelId, dtmSystemTag,
                        ((DeviceAddress<SystemBusDeviceAddress>)sysBusAddressInfo.DeviceAddresses[0]).ProtocolSpecificDeviceAddress,
                        frameChild.DtmSystemGuiLabel);

                    ChildList.Add(childDtmInfo);
                }
                else
                {
                    var childDtmInfo = new CoreChildDtmInfo(channelId, dtmSystemTag,
                       new SystemBusDeviceAddress(1),
                        frameChild.DtmSystemGuiLabel);

                    ChildList.Add(childDtmInfo);
                }
            }
        }

        protected override FdtList<DeviceAddressInfo> SetChildrenAddresses(string channelId,
            FdtList<DeviceAddressInfo> addressList, SetDeviceAddressMethod setAddressMode,
            ProgressCallback progress)
        {
            var updatedList = new FdtList<DeviceAddressInfo>();
            foreach (var deviceAddressInfo in addressList)
            {
                var updatedAddressInfo = deviceAddressInfo.Clone();
                updatedAddressInfo.ProtocolId = SystemBusInfo.ProtocolId;

                var sysBusAddress =
                    GetChildDtmSysBusShortAddress(channelId, deviceAddressInfo, setAddressMode);

                // The cast keeps only the low eight bits of the chosen value, so 300 would be
                // written as 44.
                SetAddressToChild(updatedAddressInfo, (byte)sysBusAddress);

                updatedList.Add(updatedAddressInfo);
            }
            return updatedList;
        }

        /// <summary>
        /// Edits the first device address of the child's own address info in place, updates every
        /// ChildList record with that system tag, and then hands the info back through
        /// SetAddressInfo to store it. A child with no info or an empty address list gets NotOk and
        /// nothing changes.
        /// </summary>
        private void SetAddressToChild(DeviceAddressInfo deviceAddressInfo, byte newAddress)
        {
            using (var frameChild = CoreDeviceModel.DtmComponent.FrameApplication.Topology.EndGetDtm(
                       CoreDeviceModel.DtmComponent.FrameApplication.Topology.BeginGetDtm(deviceAddressInfo.DtmSystemTag
                           , null,
                           null)))
            {
                var address = frameChild.NetworkData.GetAddressInfo(deviceAddressInfo.ProtocolId);
                if (address != null && address.DeviceAddresses.Count != 0)
                {
                    ((DeviceAddress<SystemBusDeviceAddress>)(address.DeviceAddresses[0]))
                        .ProtocolSpecificDeviceAddress.Address = newAddress;
                    foreach (var child in ChildList.Where(c => c.SystemTag == deviceAddressInfo.DtmSystemTag))
                    {
                        ((SystemBusDeviceAddress)child.DeviceAddress).Address = newAddress;
                    }

                    frameChild.NetworkData.SetAddressInfo(address);
                    deviceAddressInfo.Address = address.DeviceAddresses[0];
                    deviceAddressInfo.SettingResultInformation = DeviceAddressSettingResult.Ok;
                }
                else
                {
                    deviceAddressInfo.SettingResultInformation = DeviceAddressSettingResult.NotOk;
                }
            }
        }

        /// <summary>
        /// None keeps the request's address, AskUser converts the first result parameter of a modal
        /// dialog to an integer, and SetNext picks the lowest free address; other modes throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private int GetChildDtmSysBusShortAddress(string channelId, DeviceAddressInfo info,
            SetDeviceAddressMethod setAddressMode)
        {
            switch (setAddressMode)
            {
                case SetDeviceAddressMethod.None:
                    return ((DeviceAddress<SystemBusDeviceAddress>)info.Address).ProtocolSpecificDeviceAddress.Address;

                case SetDeviceAddressMethod.AskUser:
                    var result = CoreDeviceModel.DtmComponent.FrameApplication.FrameUi.EndOpenDtmUiModal(
                        CoreDeviceModel.DtmComponent.FrameApplication.FrameUi.BeginOpenDtmUiModal(
                            new UiFunction(4,
                                Resources.SetDeviceAddresLabel ?? "",
                                true, false), null, null));
                    return Convert.ToInt32(result.ResultParameters[0].Value);

                case SetDeviceAddressMethod.SetNext:
                    return FindNextValidAddress(channelId, info);
            }

            throw new ArgumentOutOfRangeException(nameof(setAddressMode));
        }

        /// <summary>
        /// Collects the addresses of the other children on the same channel, leaving out the child
        /// being addressed so its current address counts as free. It then counts up from 0 to the
        /// first value not in use; for example, with 0, 1 and 3 taken the result is 2.
        /// </summary>
        private int FindNextValidAddress(string channelId, DeviceAddressInfo addressInfo)
        {
            var adrStateInfo = CoreDeviceModel.DtmComponent.FrameApplication.Topology.GetChildNodes(new ChannelReference(CoreDeviceModel.DtmComponent.RuntimeInformation.DtmSystemTag,channelId));

            var usedAddresses = ChildList
                .Where(i => i.ChannelId == channelId)
                .Where(info => info.SystemTag != addressInfo.DtmSystemTag)
                .Select(child => ((SystemBusDeviceAddress)child.DeviceAddress).Address)
                .ToArray();

            byte newAddress = 0;
            while (usedAddresses.Contains(newAddress))
            {
                newAddress++;
            }
            return newAddress;
        }
    }
}
