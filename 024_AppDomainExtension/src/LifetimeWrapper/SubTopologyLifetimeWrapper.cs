/*
 * Implements ISubTopology by forwarding topology checks and notifications to a SubTopologyProxy as
 * Begin/End pairs. Child changes come in two kinds: validate calls, whose End returns a bool, and
 * notification calls for add, reposition and remove, whose End returns nothing. This wrapper does
 * not enforce any order between a validation and its notification, nor does it check a returned
 * false. Each IAsyncResult must go back to the End method of the same operation.
 */
using System;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class SubTopologyLifetimeWrapper : LifetimeWrapperBase<SubTopologyProxy>, ISubTopology
    {
        internal SubTopologyLifetimeWrapper(SubTopologyProxy proxy)
            : base(proxy)
        {
        }
        /// <summary>
        /// Both system tags and the type info go to the proxy unchecked; this wrapper attaches no
        /// meaning to any Guid value.
        /// </summary>
        public IAsyncResult BeginValidateAddChild(TypeInfo typeInfo, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState)
        {
            return Proxy.BeginValidateAddChild(typeInfo, dtmSystemTag, dtmSystemTagOfPredecessor, callback, asyncState);
        }
        /// <summary>
        /// The bool comes from the proxy as is; a false result does not stop a caller from going on
        /// to BeginChildAdded.
        /// </summary>
        public bool EndValidateAddChild(IAsyncResult asyncResult)
        {
            return Proxy.EndValidateAddChild(asyncResult);
        }
        public IAsyncResult BeginValidateRepositionChild(Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState)
        {
            return Proxy.BeginValidateRepositionChild(dtmSystemTag, dtmSystemTagOfPredecessor, callback, asyncState);
        }
        public bool EndValidateRepositionChild(IAsyncResult asyncResult)
        {
            return Proxy.EndValidateRepositionChild(asyncResult);
        }
        /// <summary>
        /// Takes the same arguments as BeginValidateAddChild, so a caller can pass the values it
        /// validated straight through.
        /// </summary>
        public IAsyncResult BeginChildAdded(TypeInfo typeInfo, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState)
        {
            return Proxy.BeginChildAdded(typeInfo, dtmSystemTag, dtmSystemTagOfPredecessor, callback, asyncState);
        }
        public void EndChildAdded(IAsyncResult asyncResult)
        {
            Proxy.EndChildAdded(asyncResult);
        }
        public IAsyncResult BeginChildRepositioned(Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState)
        {
            return Proxy.BeginChildRepositioned(dtmSystemTag, dtmSystemTagOfPredecessor, callback, asyncState);
        }
        public void EndChildRepositioned(IAsyncResult asyncResult)
        {
            Proxy.EndChildRepositioned(asyncResult);
        }
        /// <summary>
        /// Removal needs only the child's system tag; there is no predecessor argument, unlike add
        /// and reposition.
        /// </summary>
        public IAsyncResult BeginValidateRemoveChild(Guid dtmSystemTag, AsyncCallback callback, object asyncState)
        {
            return Proxy.BeginValidateRemoveChild(dtmSystemTag, callback, asyncState);
        }
        public bool EndValidateRemoveChild(IAsyncResult asyncResult)
        {
            return Proxy.EndValidateRemoveChild(asyncResult);
        }
        public IAsyncResult BeginChildRemoved(Guid dtmSystemTag, AsyncCallback callback, object asyncState)
        {
            return Proxy.BeginChildRemoved(dtmSystemTag, callback, asyncState);
        }
        public void EndChildRemoved(IAsyncResult asyncResult)
        {
            Proxy.EndChildRemoved(asyncResult);
        }
        /// <summary>
        /// setAddressMode and the address list are forwarded unchanged. This is the only
        /// sub-topology operation that takes a progress callback.
        /// </summary>
        public IAsyncResult BeginSetChildrenAddresses(FdtList<DeviceAddressInfo> addressList, SetDeviceAddressMethod setAddressMode, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return Proxy.BeginSetChildrenAddresses(addressList, setAddressMode, progress, callback, asyncState);
        }
        /// <summary>
        /// Returns the address list produced by the proxy, which may differ from the list that was
        /// sent in.
        /// </summary>
        public FdtList<DeviceAddressInfo> EndSetChildrenAddresses(IAsyncResult asyncResult)
        {
            return Proxy.EndSetChildrenAddresses(asyncResult);
        }
    }
}
