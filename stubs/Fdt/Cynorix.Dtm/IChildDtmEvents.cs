// Stand-in for Cynorix.Dtm.IChildDtmEvents, an interface of the FDT 2 standard (only what the parts call).
using System;
using Fdt;

namespace Cynorix.Dtm
{
    public interface IChildDtmEvents
    {
        void AddressInfoChanged(Guid childDtmSystemTag, Guid protocolId);
        void NetworkDataInfoChanged(Guid childDtmSystemTag, Guid protocolId, FdtList<IdReference> changedNetworkDataItems);
        void ProcessDataInfoChanged(Guid childDtmSystemTag, Guid protocolId, FdtList<IdReference> changedIOSignalInfos);
        void InstanceDataInfoChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessibleData);
        void InstanceDataValueChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessibleData);
        void DeviceDataInfoChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessibleData);
        void GeneralChildDataChanged(Guid childDtmSystemTag);
    }
}
