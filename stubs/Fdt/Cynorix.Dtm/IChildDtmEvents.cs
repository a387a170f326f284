// Stand-in for the FDT 2 standard's Cynorix.Dtm.IChildDtmEvents interface.
using System;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.Channels;
using Cynorix.Dtm.Comparison;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Reporting;
using Cynorix.Dtm.Ui;
using Fdt;
using Fdt.Deployment;
using Fdt.Frame;
using Fdt.Frame.AuditTrail;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;
namespace Cynorix.Dtm
{
    public interface IChildDtmEvents
    {
        void AddressInfoChanged(Guid childDtmSystemTag, Guid protocolId);
        void DeviceDataInfoChanged(Guid childDtmSystemTag, Fdt.FdtList<Fdt.IdReference> changedAccessbileData);
        void GeneralChildDataChanged(Guid childDtmSystemTag);
        void InstanceDataInfoChanged(Guid childDtmSystemTag, Fdt.FdtList<Fdt.IdReference> changedAccessbileData);
        void InstanceDataValueChanged(Guid childDtmSystemTag, Fdt.FdtList<Fdt.IdReference> changedAccessbileData);
        void NetworkDataInfoChanged(Guid childDtmSystemTag, Guid protocolId, Fdt.FdtList<Fdt.IdReference> changedNetworkDataItems);
        void ProcessDataInfoChanged(Guid childDtmSystemTag, Guid protocolId, Fdt.FdtList<Fdt.IdReference> changedIOSignalInfos);
    }
}
