/*
 * Wraps an ITopology object in two ways. Child add, move, remove and reposition, DTM lookup and
 * supported-type queries are asynchronous: each Begin method creates an async call interactor
 * through InfrastructureService, starts the wrapped Begin method through it and returns it as the
 * IAsyncResult. The matching End method recovers it with CheckAsyncResult, takes the wrapped
 * result and disposes it. The node, device ident and DTM info queries are synchronous: each
 * creates a fresh synchronous call interactor and returns the wrapped method's result directly.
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
    /// Represents the interactor of type ITopology.
    /// </summary>
    internal class TopologyInteractor : Interactor<ITopology>, ITopology
    {
#region ITopology Members
        public IAsyncResult BeginAddChild(TypeInfo dtmTypeInfo, ChannelReference destinationChannel, Guid dtmSystemTagOfNewPredecessor, AsyncCallback callback, Object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            // The new child's type, the channel to add it to and the tag of its new predecessor
            // are passed on in that order; EndAddChild later returns a Guid from the wrapped
            // EndAddChild.
            interactor.BeginXyzA<TypeInfo, ChannelReference, Guid>(WrappedObject.BeginAddChild, dtmTypeInfo, destinationChannel, dtmSystemTagOfNewPredecessor, callback, asyncState);
            return interactor;
        }

        public IAsyncResult BeginGetDtm(Guid dtmSystemTag, AsyncCallback callback, Object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            interactor.BeginXyzA<Guid>(WrappedObject.BeginGetDtm, dtmSystemTag, callback, asyncState);
            return interactor;
        }

        public IAsyncResult BeginGetSupportedTypes(DtmInfo dtmInfo, ProgressCallback progress, AsyncCallback callback, Object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            // Supported-type lookup is the one Begin method here whose progress callback reaches
            // both the interactor and the wrapped call; the others pass a null ProgressCallback.
            interactor.BeginXyzPa<DtmInfo>(WrappedObject.BeginGetSupportedTypes, dtmInfo, progress, callback, asyncState);
            return interactor;
        }

        public IAsyncResult BeginMoveChild(Guid dtmSystemTag, ChannelReference sourceChannel, ChannelReference destinationChannel, Guid dtmSystemTagOfNewPredecessor, AsyncCallback callback, Object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            // A move names the child, the channel it leaves, the channel it joins and its new
            // predecessor; all four go to the wrapped BeginMoveChild unchanged.
            interactor.BeginXyzA<Guid, ChannelReference, ChannelReference, Guid>(WrappedObject.BeginMoveChild, dtmSystemTag, sourceChannel, destinationChannel, dtmSystemTagOfNewPredecessor, callback, asyncState);
            return interactor;
        }

        public IAsyncResult BeginRemoveChild(Guid dtmSystemTag, ChannelReference sourceChannel, AsyncCallback callback, Object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            interactor.BeginXyzA<Guid, ChannelReference>(WrappedObject.BeginRemoveChild, dtmSystemTag, sourceChannel, callback, asyncState);
            return interactor;
        }

        public IAsyncResult BeginRepositionChild(Guid dtmSystemTagOfChildtoReposition, Guid dtmSystemTagOfNewPredecessor, AsyncCallback callback, Object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            interactor.BeginXyzA<Guid, Guid>(WrappedObject.BeginRepositionChild, dtmSystemTagOfChildtoReposition, dtmSystemTagOfNewPredecessor, callback, asyncState);
            return interactor;
        }

        public Guid EndAddChild(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            // The Guid returned is whatever the wrapped EndAddChild yields; the interactor is
            // disposed before it is handed back.
            Guid result = interactor.EndXyz<Guid>(WrappedObject.EndAddChild);
            interactor.Dispose();
            return result;
        }

        public IDtmProxy EndGetDtm(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            // Whatever EndXyz yields for the wrapped EndGetDtm is returned after the interactor is
            // disposed.
            IDtmProxy result = interactor.EndXyz<IDtmProxy>(WrappedObject.EndGetDtm);
            interactor.Dispose();
            return result;
        }

        public FdtList<TypeInfo> EndGetSupportedTypes(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            FdtList<TypeInfo> result = interactor.EndXyz<FdtList<TypeInfo>>(WrappedObject.EndGetSupportedTypes);
            interactor.Dispose();
            return result;
        }

        public void EndMoveChild(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            // Void End methods call the non-generic EndXyz, which completes the call without a
            // result, and then dispose the interactor.
            interactor.EndXyz(WrappedObject.EndMoveChild);
            interactor.Dispose();
        }

        public void EndRemoveChild(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            interactor.EndXyz(WrappedObject.EndRemoveChild);
            interactor.Dispose();
        }

        public void EndRepositionChild(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            interactor.EndXyz(WrappedObject.EndRepositionChild);
            interactor.Dispose();
        }

        public ChildTopologyNodes GetChildNodes(ChannelReference channelReference)
        {
            // Synchronous queries use a new synchronous call interactor per call; the explicit
            // type arguments name the parameter and return types of the wrapped GetChildNodes.
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<ChannelReference, ChildTopologyNodes>(WrappedObject.GetChildNodes, channelReference);
        }

        public FdtList<DeviceIdentInfo> GetDeviceIdentInfo(Guid typeId, BusCategory busCategory)
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<Guid, BusCategory, FdtList<DeviceIdentInfo>>(WrappedObject.GetDeviceIdentInfo, typeId, busCategory);
        }

        public FdtList<DtmInfo> GetDtmInfoList()
        {
            // With no arguments, the single type argument of MethodCall is the return type.
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<FdtList<DtmInfo>>(WrappedObject.GetDtmInfoList);
        }

        public ParentTopologyNodes GetParentNodes()
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<ParentTopologyNodes>(WrappedObject.GetParentNodes);
        }

        public SiblingTopologyNodes GetSiblingNodes(SiblingFilter filter)
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<SiblingFilter, SiblingTopologyNodes>(WrappedObject.GetSiblingNodes, filter);
        }



#endregion
#region Interactor overrides

        /// <summary>
        /// Empty because nothing is subscribed on the wrapped ITopology; RemoveEventHandlers
        /// mirrors it.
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
