/*
 * Serves an ITopology through the remoteable interface by unwrapping carrier arguments, calling
 * the real topology and wrapping the results. Node, DTM-info and device-identification queries use
 * InvokeSynchronous. Supported-type lookup, child add, reposition, remove and move, and DTM
 * retrieval come as Begin/End pairs. InvokeBegin hands the real Begin method the arguments plus
 * the caller's callback holder and async state, and returns a CalleAsyncResultCarrier. The caller
 * passes that carrier back to the matching End method, where InvokeEnd completes the call.
 */
using System;

using Fdt;
using Fdt.Frame;
using Cynorix.Dtm;
using Cynorix.Communication;
using Fdt.Frame.Storage;
using AppDomainExtension;
using AppDomainExtension.Marshaller;
using AppDomainExtension.Proxy;
using AppDomainExtension.Carriers;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.FdtProgress;

namespace AppDomainExtension
{
    /// <summary>
    /// Remoting Version of ITopology
    /// </summary>
    internal class TopologyMarshaller : MarshallerBase<ITopology>, ITopologyRemoteable
    {
        internal TopologyMarshaller(ITopology realObject) : base(realObject)
        {
        }

        public ParameterCarrier<ParentTopologyNodes> GetParentNodes()
        {
            // Parameterless queries pass only a method group; the helper wraps the returned node
            // set in a carrier.
            return InvokeSynchronous(RealObject.GetParentNodes);
        }

        public ParameterCarrier<ChildTopologyNodes> GetChildNodes(ParameterCarrier<ChannelReference> channelReference)
        {
            // The channel-reference carrier is unwrapped by the helper before the real query runs.
            return InvokeSynchronous(RealObject.GetChildNodes, channelReference);
        }

        public ParameterCarrier<SiblingTopologyNodes> GetSiblingNodes(ParameterCarrier<SiblingFilter> filter)
        {
            return InvokeSynchronous(RealObject.GetSiblingNodes, filter);
        }

        public ParameterCarrier<FdtList<DtmInfo>> GetDtmInfoList()
        {
            return InvokeSynchronous(RealObject.GetDtmInfoList);
        }

        public CalleAsyncResultCarrier BeginGetSupportedTypes(ParameterCarrier<DtmInfo> dtmInfo, CallerFdtProgressCallbackHolder progress, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
        {
            // This is the only Begin method here that takes a progress callback holder, so
            // progress reports can reach the caller during the supported-types lookup.
            return InvokeBegin(RealObject.BeginGetSupportedTypes, dtmInfo, progress, callback, asyncState);
        }

        public ParameterCarrier<FdtList<TypeInfo>> EndGetSupportedTypes(CalleAsyncResultCarrier asyncResult)
        {
            // The CalleAsyncResultCarrier from the matching BeginGetSupportedTypes call is what
            // lets InvokeEnd complete that call.
            return InvokeEnd(RealObject.EndGetSupportedTypes, asyncResult);
        }

        public ParameterCarrier<FdtList<DeviceIdentInfo>> GetDeviceIdentInfo(ParameterCarrier<Guid> typeId, ParameterCarrier<BusCategory> busCategory)
        {
            // Two carriers, the type Guid and the bus category, are unwrapped by the helper before
            // the real lookup.
            return InvokeSynchronous(RealObject.GetDeviceIdentInfo, typeId, busCategory);
        }

        public CalleAsyncResultCarrier BeginAddChild(ParameterCarrier<TypeInfo> dtmTypeInfo, ParameterCarrier<ChannelReference> destinationChannel, ParameterCarrier<Guid> dtmSystemTagOfNewPredecessor, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
        {
            // Arguments keep the real method's order, with the callback holder and async state
            // last, as in every Begin call in this class.
            return InvokeBegin(RealObject.BeginAddChild, dtmTypeInfo, destinationChannel, dtmSystemTagOfNewPredecessor, callback, asyncState);
        }

        public ParameterCarrier<Guid> EndAddChild(CalleAsyncResultCarrier asyncResult)
        {
            // The Guid produced by the real EndAddChild goes back to the caller inside a carrier.
            return InvokeEnd(RealObject.EndAddChild, asyncResult);
        }

        public CalleAsyncResultCarrier BeginRepositionChild(ParameterCarrier<Guid> dtmSystemTagOfChildtoReposition, ParameterCarrier<Guid> dtmSystemTagOfNewPredecessor, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
        {
            return InvokeBegin(RealObject.BeginRepositionChild, dtmSystemTagOfChildtoReposition, dtmSystemTagOfNewPredecessor, callback, asyncState);
        }

        public void EndRepositionChild(CalleAsyncResultCarrier asyncResult)
        {
            // Reposition, remove and move return nothing, so their End methods use InvokeEndVoid
            // with only the carrier from the matching Begin.
            InvokeEndVoid(RealObject.EndRepositionChild, asyncResult);
        }

        public CalleAsyncResultCarrier BeginRemoveChild(ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<ChannelReference> sourceChannel, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
        {
            return InvokeBegin(RealObject.BeginRemoveChild, dtmSystemTag, sourceChannel, callback, asyncState);
        }

        public void EndRemoveChild(CalleAsyncResultCarrier asyncResult)
        {
            InvokeEndVoid(RealObject.EndRemoveChild, asyncResult);
        }

        public CalleAsyncResultCarrier BeginMoveChild(ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<ChannelReference> sourceChannel, ParameterCarrier<ChannelReference> destinationChannel, ParameterCarrier<Guid> dtmSystemTagOfNewPredecessor, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
        {
            // The source and destination channels and the new predecessor's system tag are all
            // passed as carriers and unwrapped by InvokeBegin.
            return InvokeBegin(RealObject.BeginMoveChild, dtmSystemTag, sourceChannel, destinationChannel, dtmSystemTagOfNewPredecessor, callback, asyncState);
        }

        public void EndMoveChild(CalleAsyncResultCarrier asyncResult)
        {
            InvokeEndVoid(RealObject.EndMoveChild, asyncResult);
        }

        public CalleAsyncResultCarrier BeginGetDtm(ParameterCarrier<Guid> dtmSystemTag, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
        {
            return InvokeBegin(RealObject.BeginGetDtm, dtmSystemTag, callback, asyncState);
        }

        public IDtmProxyRemoteable EndGetDtm(CalleAsyncResultCarrier asyncResult)
        {
            // The DTM from the real EndGetDtm is wrapped in a new DtmProxyMarshaller, so the
            // caller receives an IDtmProxyRemoteable rather than the object itself.
            return new DtmProxyMarshaller(InvokeEnd(RealObject.EndGetDtm, asyncResult));
        }
    }
}
