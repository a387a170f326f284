/*
 * Wraps an ISubTopology object, forwarding its child add, remove and reposition calls, their
 * validation counterparts and the setting of child addresses. Every operation is asynchronous: its
 * Begin method creates an async call interactor through InfrastructureService, starts the wrapped
 * Begin method through it and returns it as the IAsyncResult. The matching End method recovers the
 * interactor with CheckAsyncResult, calls the wrapped End method and disposes it. Only
 * BeginSetChildrenAddresses hands a progress callback to the interactor; every other Begin method
 * passes a null ProgressCallback.
 */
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
using Cynorix.InteractionManagement.Interactors.MethodInteractors;
using Fdt.Frame;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;
using Fdt;

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Represents the interactor of type ISubTopology.
    /// </summary>
    internal class SubTopologyInteractor : Interactor<ISubTopology>, ISubTopology
    {
#region ISubTopology Members
        public IAsyncResult BeginChildAdded(TypeInfo typeInfo, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState)
        {
            // The cast types the null argument as ProgressCallback for overload resolution; this
            // call reports no progress.
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            // The type info, the child's tag and its predecessor's tag go to the wrapped
            // BeginChildAdded in the order received.
            interactor.BeginXyzA<TypeInfo, Guid, Guid>(WrappedObject.BeginChildAdded, typeInfo, dtmSystemTag, dtmSystemTagOfPredecessor, callback, asyncState);
            return interactor;
        }

        public IAsyncResult BeginChildRemoved(Guid dtmSystemTag, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            interactor.BeginXyzA<Guid>(WrappedObject.BeginChildRemoved, dtmSystemTag, callback, asyncState);
            return interactor;
        }

        public IAsyncResult BeginChildRepositioned(Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            // Reposition passes the child's tag and the tag of its new predecessor, in that order.
            interactor.BeginXyzA<Guid, Guid>(WrappedObject.BeginChildRepositioned, dtmSystemTag, dtmSystemTagOfPredecessor, callback, asyncState);
            return interactor;
        }

        public IAsyncResult BeginSetChildrenAddresses(FdtList<DeviceAddressInfo> addressList, SetDeviceAddressMethod setAddressMode, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            // Unlike the other Begin methods here, the caller's progress callback reaches both the
            // interactor and the wrapped call.
            interactor.BeginXyzPa<FdtList<DeviceAddressInfo>, SetDeviceAddressMethod>(WrappedObject.BeginSetChildrenAddresses, addressList, setAddressMode, progress, callback, asyncState);
            return interactor;
        }

        public IAsyncResult BeginValidateAddChild(TypeInfo typeInfo, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            // Validation takes the same arguments as BeginChildAdded; its answer is the bool
            // returned later by EndValidateAddChild.
            interactor.BeginXyzA<TypeInfo, Guid, Guid>(WrappedObject.BeginValidateAddChild, typeInfo, dtmSystemTag, dtmSystemTagOfPredecessor, callback, asyncState);
            return interactor;
        }

        public IAsyncResult BeginValidateRemoveChild(Guid dtmSystemTag, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            interactor.BeginXyzA<Guid>(WrappedObject.BeginValidateRemoveChild, dtmSystemTag, callback, asyncState);
            return interactor;
        }

        public IAsyncResult BeginValidateRepositionChild(Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            interactor.BeginXyzA<Guid, Guid>(WrappedObject.BeginValidateRepositionChild, dtmSystemTag, dtmSystemTagOfPredecessor, callback, asyncState);
            return interactor;
        }

        public void EndChildAdded(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            // Non-generic EndXyz completes a call that has no result. The interactor is then
            // disposed, so the same IAsyncResult refers to a disposed interactor afterwards.
            interactor.EndXyz(WrappedObject.EndChildAdded);
            interactor.Dispose();
        }

        public void EndChildRemoved(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            interactor.EndXyz(WrappedObject.EndChildRemoved);
            interactor.Dispose();
        }

        public void EndChildRepositioned(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            interactor.EndXyz(WrappedObject.EndChildRepositioned);
            interactor.Dispose();
        }

        public FdtList<DeviceAddressInfo> EndSetChildrenAddresses(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            // The returned address list comes straight from the wrapped EndSetChildrenAddresses;
            // the interactor is disposed before the list is returned.
            FdtList<DeviceAddressInfo> result = interactor.EndXyz<FdtList<DeviceAddressInfo>>(WrappedObject.EndSetChildrenAddresses);
            interactor.Dispose();
            return result;
        }

        public bool EndValidateAddChild(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            // The bool from the wrapped EndValidateAddChild is passed through unchanged once the
            // interactor is disposed.
            bool result = interactor.EndXyz<bool>(WrappedObject.EndValidateAddChild);
            interactor.Dispose();
            return result;
        }

        public bool EndValidateRemoveChild(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            bool result = interactor.EndXyz<bool>(WrappedObject.EndValidateRemoveChild);
            interactor.Dispose();
            return result;
        }

        public bool EndValidateRepositionChild(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            bool result = interactor.EndXyz<bool>(WrappedObject.EndValidateRepositionChild);
            interactor.Dispose();
            return result;
        }


#endregion
#region Interactor overrides

        /// <summary>
        /// Left empty: the interactor subscribes to nothing on the wrapped object, so
        /// RemoveEventHandlers has nothing to undo.
        /// </summary>
        protected override void AddEventHandlers()
        {

        }

        protected override void RemoveEventHandlers()
        {

        }
        #endregion
    }
}
