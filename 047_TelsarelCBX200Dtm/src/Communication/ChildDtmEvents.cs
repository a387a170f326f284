/*
 * Receives change notifications about child DTMs (address, network data, process data, instance
 * data and values, device data and general data) and ignores them. Every handler has an empty
 * body, so each notification returns at once with no effect on the device model kept from
 * construction.
 */
using System;
using Fdt;
using SydaRio.DtmManager.Communication;

namespace Telsarel.CBX200.Dtm.Communication
{
    internal class ChildDtmEvents : ChildDtmEventsBase
    {
        private readonly DeviceModel _deviceModel;
        public ChildDtmEvents(DeviceModel deviceModel)
        {
            _deviceModel = deviceModel;
        }

        protected override void AddressInfoChanged(Guid childDtmSystemTag, Guid protocolId)
        {
        }

        protected override void NetworkDataInfoChanged(
            Guid childDtmSystemTag, 
            Guid protocolId,
            FdtList<IdReference> changedNetworkDataItems)
        {
        }

        protected override void ProcessDataInfoChanged(
            Guid childDtmSystemTag, 
            Guid protocolId,
            FdtList<IdReference> changedIOSignalInfos)
        {
        }

        protected override void InstanceDataInfoChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessbileData)
        {
        }

        protected override void InstanceDataValueChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessbileData)
        {
        }

        protected override void DeviceDataInfoChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessbileData)
        {
        }

        protected override void GeneralChildDataChanged(Guid childDtmSystemTag)
        {
        }
    }
}
