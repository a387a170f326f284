// Stand-in for Cynorix.Dtm.CommonComponent.Contract.Topology.IChildSubTopology, a interface of the DTM component runtime (only what the parts call).
using System;
using System.Collections.Generic;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Datatypes;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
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

namespace Cynorix.Dtm.CommonComponent.Contract.Topology
{
    public interface IChildSubTopology
    {
        IAsyncResult BeginValidateAddChild(string channelId, TypeInfo typeInfo, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState);
        bool EndValidateAddChild(IAsyncResult asyncResult);
        IAsyncResult BeginChildAdded(string channelId, TypeInfo typeInfo, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState);
        void EndChildAdded(IAsyncResult asyncResult);
        IAsyncResult BeginValidateRemoveChild(string channelId, Guid dtmSystemTag, AsyncCallback callback, object asyncState);
        bool EndValidateRemoveChild(IAsyncResult asyncResult);
        IAsyncResult BeginChildRemoved(string channelId, Guid dtmSystemTag, AsyncCallback callback, object asyncState);
        void EndChildRemoved(IAsyncResult asyncResult);
        IAsyncResult BeginValidateRepositionChild(string channelId, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState);
        bool EndValidateRepositionChild(IAsyncResult asyncResult);
        IAsyncResult BeginChildRepositioned(string channelId, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState);
        void EndChildRepositioned(IAsyncResult asyncResult);
        IAsyncResult BeginSetChildrenAddresses(string channelId, FdtList<DeviceAddressInfo> addressList, SetDeviceAddressMethod setAddressMode, ProgressCallback progress, AsyncCallback callback, object asyncState);
        FdtList<DeviceAddressInfo> EndSetChildrenAddresses(IAsyncResult asyncResult);
    }
}
