// Stand-in for the FDT 2 standard's Cynorix.Dtm.IChildDtmEvents interface.
using System;
using Fdt;

namespace Cynorix.Dtm
{
    public interface IChildDtmEvents
    {
        void AddressInfoChanged(Guid childDtmSystemTag, Guid protocolId);
        void DeviceDataInfoChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessbileData);
        void GeneralChildDataChanged(Guid childDtmSystemTag);
        void InstanceDataInfoChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessbileData);
        void InstanceDataValueChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessbileData);
        void NetworkDataInfoChanged(Guid childDtmSystemTag, Guid protocolId, FdtList<IdReference> changedNetworkDataItems);
        void ProcessDataInfoChanged(Guid childDtmSystemTag, Guid protocolId, FdtList<IdReference> changedIOSignalInfos);
    }
}
