using System;
using Fdt;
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

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Represents the interactor of type ITopology.
    /// </summary>
    internal class TopologyInteractor : Interactor<ITopology>, ITopology
    {
#region ITopology Members

        public IAsyncResult BeginGetDtm(Guid dtmSystemTag, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            asyncCallInteractor.BeginXyzA(WrappedObject.BeginGetDtm, dtmSystemTag, callback, asyncState);
            return asyncCallInteractor;
        }

        public IDtmProxy EndGetDtm(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor callInteractor = CheckAsyncResult(asyncResult);
            IDtmProxy returnValue = callInteractor.EndXyz(WrappedObject.EndGetDtm);
            callInteractor.Dispose();
            return returnValue;
        }

        public IAsyncResult BeginAddChild(TypeInfo dtmTypeInfo, ChannelReference destinationChannel, Guid dtmSystemTagOfNewPredecessor, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            asyncCallInteractor.BeginXyzA(WrappedObject.BeginAddChild, dtmTypeInfo, destinationChannel, dtmSystemTagOfNewPredecessor, callback, asyncState);
            return asyncCallInteractor;
        }

        public Guid EndAddChild(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor callInteractor = CheckAsyncResult(asyncResult);
            Guid returnValue = callInteractor.EndXyz(WrappedObject.EndAddChild);
            callInteractor.Dispose();
            return returnValue;
        }

        public IAsyncResult BeginGetSupportedTypes(DtmInfo dtmInfo, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            asyncCallInteractor.BeginXyzPa(WrappedObject.BeginGetSupportedTypes, dtmInfo, progress, callback, asyncState);
            return asyncCallInteractor;
        }

        public FdtList<TypeInfo> EndGetSupportedTypes(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor callInteractor = CheckAsyncResult(asyncResult);
            FdtList<TypeInfo> returnValue = callInteractor.EndXyz(WrappedObject.EndGetSupportedTypes);
            callInteractor.Dispose();
            return returnValue;
        }

        public IAsyncResult BeginMoveChild(Guid dtmSystemTag, ChannelReference sourceChannel, ChannelReference destinationChannel, Guid dtmSystemTagOfNewPredecessor, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            asyncCallInteractor.BeginXyzA(WrappedObject.BeginMoveChild, dtmSystemTag, sourceChannel, destinationChannel, dtmSystemTagOfNewPredecessor, callback, asyncState);
            return asyncCallInteractor;
        }

        public void EndMoveChild(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor callInteractor = CheckAsyncResult(asyncResult);
            callInteractor.EndXyz(WrappedObject.EndMoveChild);
            callInteractor.Dispose();
        }

        public IAsyncResult BeginRemoveChild(Guid dtmSystemTag, ChannelReference sourceChannel, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            asyncCallInteractor.BeginXyzA(WrappedObject.BeginRemoveChild, dtmSystemTag, sourceChannel, callback, asyncState);
            return asyncCallInteractor;
        }

        public void EndRemoveChild(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor callInteractor = CheckAsyncResult(asyncResult);
            callInteractor.EndXyz(WrappedObject.EndRemoveChild);
            callInteractor.Dispose();
        }

        public IAsyncResult BeginRepositionChild(Guid dtmSystemTagOfChildToReposition, Guid dtmSystemTagOfNewPredecessor, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            asyncCallInteractor.BeginXyzA(WrappedObject.BeginRepositionChild, dtmSystemTagOfChildToReposition, dtmSystemTagOfNewPredecessor, callback, asyncState);
            return asyncCallInteractor;
        }

        public void EndRepositionChild(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor callInteractor = CheckAsyncResult(asyncResult);
            callInteractor.EndXyz(WrappedObject.EndRepositionChild);
            callInteractor.Dispose();
        }

        public ChildTopologyNodes GetChildNodes(ChannelReference channelReference)
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.GetChildNodes, channelReference);
        }

        public FdtList<DeviceIdentInfo> GetDeviceIdentInfo(Guid typeId, BusCategory busCategory)
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.GetDeviceIdentInfo, typeId, busCategory);
        }

        public FdtList<DtmInfo> GetDtmInfoList()
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.GetDtmInfoList);
        }

        public ParentTopologyNodes GetParentNodes()
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.GetParentNodes);
        }

        public SiblingTopologyNodes GetSiblingNodes(SiblingFilter filter)
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.GetSiblingNodes, filter);
        }
#endregion
#region Interactor overrides

        protected override void AddEventHandlers()
        {

        }

        protected override void RemoveEventHandlers()
        {

        }
        #endregion
    }
}
