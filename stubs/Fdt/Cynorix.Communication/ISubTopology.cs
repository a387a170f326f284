// Stand-in for the FDT 2 standard's Cynorix.Communication.ISubTopology interface.
using System;
using Cynorix.Dtm;
using Fdt;

namespace Cynorix.Communication
{
    public interface ISubTopology
    {
        IAsyncResult BeginChildAdded(TypeInfo typeInfo, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState);
        IAsyncResult BeginChildRemoved(Guid dtmSystemTag, AsyncCallback callback, object asyncState);
        IAsyncResult BeginChildRepositioned(Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState);
        IAsyncResult BeginSetChildrenAddresses(FdtList<DeviceAddressInfo> addressList, SetDeviceAddressMethod setAddressMode, ProgressCallback progress, AsyncCallback callback, object asyncState);
        IAsyncResult BeginValidateAddChild(TypeInfo typeInfo, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState);
        IAsyncResult BeginValidateRemoveChild(Guid dtmSystemTag, AsyncCallback callback, object asyncState);
        IAsyncResult BeginValidateRepositionChild(Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState);
        void EndChildAdded(IAsyncResult asyncResult);
        void EndChildRemoved(IAsyncResult asyncResult);
        void EndChildRepositioned(IAsyncResult asyncResult);
        FdtList<DeviceAddressInfo> EndSetChildrenAddresses(IAsyncResult asyncResult);
        bool EndValidateAddChild(IAsyncResult asyncResult);
        bool EndValidateRemoveChild(IAsyncResult asyncResult);
        bool EndValidateRepositionChild(IAsyncResult asyncResult);
    }
}
