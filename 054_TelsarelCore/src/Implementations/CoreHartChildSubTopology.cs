/*
 * Manages the HART children under a parent DTM's channels and keeps ChildList in step with each
 * child DTM's network data. When a child is added, its HART bus category becomes its only active
 * protocol, and its HART address and label are cached. When addresses are set, each child's short
 * address is chosen in one of three ways: taken from the request, asked from the user, or the
 * lowest free one on the channel. That address is written to the child DTM and mirrored into
 * ChildList. Each child DTM proxy is fetched by system tag with a blocking Begin/End pair and
 * disposed after use.
 */
using System;
using System.Linq;
using Telsarel.Core.Interfaces;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm.Network;
using Cynorix.Dtm;
using Telsarel.Core.Properties;
using Cynorix.Dtm.Functions;
using Fdt.Frame;
using Cynorix.Dtm.Network.Hart;

namespace Telsarel.Core.Implementations
{
    public class CoreHartChildSubTopology : CoreChildSubTopology
    {
        public CoreHartChildSubTopology(ICoreDeviceModel coreDeviceModel) : base(coreDeviceModel)
        {
        }

        /// <summary>
        /// Counts only children on the same channel. An add passes while that count is at most
        /// 0x3F, so a channel that already holds 0x40 children is refused.
        /// </summary>
        protected override bool ValidateAddChild(string channelId, TypeInfo typeInfo, Guid dtmSystemTag)
        {
            return ChildList.Count(childDtmInfo => childDtmInfo.ChannelId == channelId ) <= 0x3F;
        }

        protected override void ChildAdded(string channelId, TypeInfo typeInfo, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor)
        {
            using (IDtmProxy childDtm = CoreDeviceModel.DtmComponent.FrameApplication.Topology.EndGetDtm(CoreDeviceModel.DtmComponent.FrameApplication.Topology.BeginGetDtm(dtmSystemTag, null, null)))
            {
                // First throws if the child's type info lists no HART bus category. The clone is
                // the one that gets changed, so the type info's own category is left as it is.
                var protocol = typeInfo.BusCategories.First(id => id.ProtocolId == Fdt.Hart.HartBasicInfo.ProtocolId);
                var category = protocol.Clone();
                category.CommunicationType = BusCategory.CategoryType.None;

                var networkInformation = childDtm.NetworkData;
                networkInformation.ActiveProtocols = new FdtList<BusCategory>(category);

                var channel = networkInformation.GetAddressInfo(category.ProtocolId);


                // Caches the first device address of the HART address info as the child's address;
                // FindNextValidAddress and SetChildrenAddresses later read and update its
                // ShortAddress.
                CoreChildDtmInfo childDtmInfo = new CoreChildDtmInfo(channelId, dtmSystemTag, ((DeviceAddress<HartDeviceAddress>)channel.DeviceAddresses[0]).ProtocolSpecificDeviceAddress, childDtm.DtmSystemGuiLabel);
                ChildList.Add(childDtmInfo);
            }
        }

        protected override FdtList<DeviceAddressInfo> SetChildrenAddresses(string channelId, FdtList<DeviceAddressInfo> addressList, SetDeviceAddressMethod setAddressMode, ProgressCallback progress)
        {
            var resultList = new FdtList<DeviceAddressInfo>();
            foreach (var deviceAddressInfo in addressList)
            {
                var newDeviceAddressInfo = deviceAddressInfo.Clone();
                newDeviceAddressInfo.ProtocolId = Fdt.Hart.HartBasicInfo.ProtocolId;
                var newAddress = GetChildDtmHartShortAddress(channelId, deviceAddressInfo, setAddressMode);
                SetAddressToChild(newDeviceAddressInfo, newAddress);
                // Keeps the cached address in ChildList equal to what was written to the child
                // DTM, so later free-address searches see it.
                var childDtmInfo = ChildList.FirstOrDefault(child => child.SystemTag == deviceAddressInfo.DtmSystemTag);
                if (childDtmInfo != null)
                {
                    ((HartDeviceAddress)childDtmInfo.DeviceAddress).ShortAddress = newAddress;
                }

                resultList.Add(newDeviceAddressInfo);
            }

            return resultList;
        }

        private int GetChildDtmHartShortAddress(string channelId, DeviceAddressInfo info, SetDeviceAddressMethod setAddressMode)
        {
            // UseAddress takes the short address already carried in the request. Ask opens a modal
            // frame UI and uses its first result parameter, throwing when none comes back.
            // UseFreeAddress picks the lowest unused address on the channel.
            switch (setAddressMode)
            {
                case SetDeviceAddressMethod.UseAddress:
                    return ((DeviceAddress<HartDeviceAddress>)info.Address).ProtocolSpecificDeviceAddress.ShortAddress;

                case SetDeviceAddressMethod.Ask:
                    var result = CoreDeviceModel.DtmComponent.FrameApplication.FrameUi.EndOpenDtmUiModal(
                        CoreDeviceModel.DtmComponent.FrameApplication.FrameUi.BeginOpenDtmUiModal(
                            new UiFunction(4, $"{channelId} - {Resources.SetDeviceAddresLabel}", true, false), null, null));

                    if (result.ResultParameters != null && result.ResultParameters.Any())
                    {
                        return Convert.ToInt32(result.ResultParameters[0].Value);
                    }

                    throw new ArgumentOutOfRangeException("SetAddress");

                case SetDeviceAddressMethod.UseFreeAddress:
                    return FindNextValidAddress(channelId, info);

                default:
                    throw new ArgumentOutOfRangeException("SetAddress");
            }                   
        }

        private int FindNextValidAddress(string channelId, DeviceAddressInfo addressInfo)
        {
            // The child being readdressed is left out, so its current address counts as free. For
            // used addresses {0, 1, 3} the loop returns 2.
            var usedAddresses = ChildList.Where(i => i.ChannelId == channelId)
                                         .Where(info => info.SystemTag != addressInfo.DtmSystemTag)
                                         .Select(child => ((HartDeviceAddress)child.DeviceAddress).ShortAddress)
                                         .ToArray();

            byte address = 0;
            while (usedAddresses.Contains(address))
            {
                address++;
            }

            return address;
        }

        private void SetAddressToChild(DeviceAddressInfo deviceAddressInfo, int newAddress)
        {
            using (IDtmProxy childDtm = CoreDeviceModel.DtmComponent.FrameApplication.Topology.EndGetDtm(CoreDeviceModel.DtmComponent.FrameApplication.Topology.BeginGetDtm(deviceAddressInfo.DtmSystemTag, null, null)))
            {
                // The address is changed on the info read from the child and written back whole
                // with SetAddressInfo. The request entry then receives the written device address
                // and reports NoChange.
                AddressInfo networkInformation = childDtm.NetworkData.GetAddressInfo(deviceAddressInfo.ProtocolId);
                ((DeviceAddress<HartDeviceAddress>)networkInformation.DeviceAddresses[0]).ProtocolSpecificDeviceAddress.ShortAddress = newAddress;
                childDtm.NetworkData.SetAddressInfo(networkInformation);

                deviceAddressInfo.Address = networkInformation.DeviceAddresses[0];
                deviceAddressInfo.SettingResultInformation = DeviceAddressSettingResult.NoChange;
            }
        }
    }
}
