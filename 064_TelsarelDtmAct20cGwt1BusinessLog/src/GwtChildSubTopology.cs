/*
 * Keeps the gateway's persisted list of child DTMs and their CANopen addresses in step with the
 * topology. Adding a child sets its active protocol to a local-bus category through its proxy,
 * then stores and saves the first address the child reports; removing a child deletes it and
 * saves. Address assignment walks the given list in order. For each entry it takes the address as
 * passed in, or the lowest free one from 2 upward, writes it to the child through its proxy, and
 * remembers successes for the rest of that pass.
 */
namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic
{
    using Fdt;
    using Cynorix.Communication;
    using Cynorix.Dtm;
    using Cynorix.Dtm.Network;
    using Fdt.Frame;
    using SydaRio.DtmManager.Communication;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Telsarel.CANopen.DataTypes;
    using Telsarel.CANopen.DataTypes.Dtm.Network;
    using Telsarel.Dtm.Act20cGwt1.BusinessLogic.ChildCommunicationParts;
    using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

    internal class GwtChildSubTopology : IChildSubTopologyAsync
    {
        private readonly ChildList<CanOpenDeviceAddress, ChildDtmInfo<CanOpenDeviceAddress>> _childList;
        private readonly IDtmProxyProvider _proxyProvider;
        /// <summary>
        /// Holds the addresses written successfully during the current SetChildrenAddressesAsync
        /// call, keyed by system tag. It is cleared at the start of each call and takes the place
        /// of the saved list address when free addresses are computed.
        /// </summary>
        private readonly Dictionary<Guid, CanOpenDeviceAddress> _addressesSetInPass = new Dictionary<Guid, CanOpenDeviceAddress>();

        public GwtChildSubTopology(ChildList<CanOpenDeviceAddress, ChildDtmInfo<CanOpenDeviceAddress>> childList, IDtmProxyProvider proxyProvider)
        {
            _childList = childList;
            _proxyProvider = proxyProvider;
        }

        public Task<bool> ValidateAddChildAsync(string channelId, TypeInfo typeInfo, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor)
        {
            // The count is taken before the new child is added, so with 31 existing children the
            // 32nd is accepted and a 33rd is refused.
            return Task.FromResult(_childList.GetChildDtmInfos().Count() <= 31); // NE107CC: Max. 32 modules
        }

        public Task<bool> ValidateRemoveChildAsync(string channelId, Guid dtmSystemTag)
        {
            return Task.FromResult(true);
        }

        public Task<bool> ValidateRepositionChildAsync(string channelId, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor)
        {
            return Task.FromResult(true);
        }

        public async Task ChildAddedAsync(string channelId, TypeInfo typeInfo, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor)
        {
            var requiredBusCategory = new BusCategory(CanOpenInfo.ProtocolGuid, "Weidmüller Local Bus", BusCategory.CategoryType.LocalBus);

            AddressInfo addressInfo = null;
            // addressInfo is assigned inside the proxy callback and read after the await; the
            // active protocol is set before the address is fetched under that same protocol ID.
            await _proxyProvider.CallDtmProxy(dtmSystemTag, dtmProxy =>
            {
                var networkData = dtmProxy.NetworkData;
                networkData.ActiveProtocols = new FdtList<BusCategory> { requiredBusCategory };
                addressInfo = networkData.GetAddressInfo(requiredBusCategory.ProtocolId);
            }).ConfigureAwait(false);

            // Only the first device address is used, and the cast throws if it is not a CANopen
            // address.
            var canOpenDeviceAddress = (CanOpenDeviceAddress)((DeviceAddress<CanOpenDeviceAddress>)addressInfo.DeviceAddresses[0]).ProtocolSpecificDeviceAddress.Clone();

            var child = new ChildDtmInfo<CanOpenDeviceAddress>(dtmSystemTag, channelId, canOpenDeviceAddress);
            _childList.Add(child);
            _childList.SaveWithTransaction();
        }

        public Task ChildRemovedAsync(string channelId, Guid dtmSystemTag)
        {
            // The removal and save run on the thread pool, and the returned task completes when
            // both are done.
            return Task.Run(() =>
            {
                _childList.Remove(dtmSystemTag);
                _childList.SaveWithTransaction();
            });
        }

        public Task ChildRepositionedAsync(string channelId, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor)
        {
            return Task.CompletedTask;
        }

        public async Task<FdtList<DeviceAddressInfo>> SetChildrenAddressesAsync(string channelId, FdtList<DeviceAddressInfo> addressList, SetDeviceAddressMethod setAddressMode, IProgress<ProgressInfo> progress)
        {
            progress.Report(new ProgressInfo(0));
            _addressesSetInPass.Clear();
            var count = 0;
            var result = new FdtList<DeviceAddressInfo>();
            foreach (var addressInfo in addressList)
            {
                var deviceAddressInfoResult = addressInfo.Clone();
                var childAddress = GetChildAddress(addressInfo, setAddressMode);

                if (childAddress != null)
                {
                    deviceAddressInfoResult.ProtocolId = CanOpenInfo.ProtocolGuid;
                    deviceAddressInfoResult.Address = childAddress;
                    // Progress gets a half step before the write and a full step after it, so with
                    // 4 entries the first reports 12, then 25. An empty list skips the loop, so no
                    // division by zero happens.
                    progress.Report(new ProgressInfo((count * 100 + 50) / addressList.Count));
                    deviceAddressInfoResult.SettingResultInformation = await SetAddressToChildAsync(deviceAddressInfoResult).ConfigureAwait(false);
                    if (deviceAddressInfoResult.SettingResultInformation == DeviceAddressSettingResult.Successful)
                    {
                        // Only successful writes are recorded, so a child whose write failed keeps
                        // its saved address reserved for later entries.
                        _addressesSetInPass[deviceAddressInfoResult.DtmSystemTag] = childAddress.ProtocolSpecificDeviceAddress;
                    }
                }
                else
                {
                    // Reached only in pass-through mode, when the passed address is not a CANopen
                    // address.
                    deviceAddressInfoResult.SettingResultInformation = DeviceAddressSettingResult.Cancelled;
                }

                result.Add(deviceAddressInfoResult);

                count++;
                progress.Report(new ProgressInfo((count * 100) / addressList.Count));
            }

            return result;
        }

        /// <summary>
        /// Pass-through mode uses the caller's address as is, or null if it is of another type.
        /// Both next-unique modes compute a free address. Any other mode throws and ends the whole
        /// pass.
        /// </summary>
        private DeviceAddress<CanOpenDeviceAddress> GetChildAddress(DeviceAddressInfo info, SetDeviceAddressMethod setAddressMode)
        {
            switch (setAddressMode)
            {
                case SetDeviceAddressMethod.MacIdBasedNextUniqueAddress:
                    return info.Address as DeviceAddress<CanOpenDeviceAddress>;

                case SetDeviceAddressMethod.AllPartnersAssignNextUniqueAddress:
                case SetDeviceAddressMethod.IndividualPartnerAssignNextUniqueAddress:
                    return FindNextValidAddress(info);

                default:
                    throw new ArgumentOutOfRangeException(nameof(setAddressMode));
            }
        }

        /// <summary>
        /// Reserved addresses are the saved ones of other children not yet written in this pass,
        /// plus those written in this pass for other children. The child's own entry is left out,
        /// so it may keep its address. Example: with saved A=2, B=3, C=5 and a pass over A, B, C,
        /// the result is A=2, B=3 and C=4.
        /// </summary>
        private DeviceAddress<CanOpenDeviceAddress> FindNextValidAddress(DeviceAddressInfo addressInfo)
        {
            var allReservedAddresses = _childList.GetChildDtmInfos()
                                                 .Where(info => info.SystemTag != addressInfo.DtmSystemTag && !_addressesSetInPass.ContainsKey(info.SystemTag))
                                                 .Select(child => child.DeviceAddress.Address)
                                                 .Concat(_addressesSetInPass.Where(entry => entry.Key != addressInfo.DtmSystemTag).Select(entry => entry.Value.Address))
                                                 .ToArray();

            byte startAddress = 2;
            while (allReservedAddresses.Contains(startAddress))
            {
                startAddress++;
            }

            return new DeviceAddress<CanOpenDeviceAddress>(0, new CanOpenDeviceAddress(startAddress));
        }
        
        /// <summary>
        /// Success means only that the proxy call finished without an exception; any exception maps
        /// to Failed.
        /// </summary>
        private async Task<DeviceAddressSettingResult> SetAddressToChildAsync(DeviceAddressInfo deviceAddressInfo)
        {
            var addressInfo = new AddressInfo(CanOpenInfo.ProtocolGuid) { DeviceAddresses = new FdtList<DeviceAddress>(deviceAddressInfo.Address) };
            try
            {
                await _proxyProvider.CallDtmProxy(deviceAddressInfo.DtmSystemTag, (proxy) =>
                {
                    proxy.NetworkData.SetAddressInfo(addressInfo);
                }).ConfigureAwait(false);

                return DeviceAddressSettingResult.Successful;
            }
            catch
            {
                return DeviceAddressSettingResult.Failed;
            }
        }
    }
}
