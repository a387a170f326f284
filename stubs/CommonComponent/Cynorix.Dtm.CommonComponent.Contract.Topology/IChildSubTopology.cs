// Stand-in for Cynorix.Dtm.CommonComponent.Contract.Topology.IChildSubTopology, an interface of the DTM component runtime (only what the parts call).
using System;
using Cynorix.Communication;
using Cynorix.Dtm;
using Fdt;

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
