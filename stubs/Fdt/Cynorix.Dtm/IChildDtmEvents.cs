// Stand-in for Cynorix.Dtm.IChildDtmEvents, a interface of the FDT 2 standard (only what the parts call).
using System;
using System.Collections.Generic;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Datatypes;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.Network.Modbus;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Reporting;
using Cynorix.Dtm.Ui;
using Fdt;
using Fdt.Frame;
using Fdt.Frame.AuditTrail;
using Fdt.Frame.Storage;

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
