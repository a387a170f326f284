/*
 * Every argument and result except the async plumbing crosses inside a ParameterCarrier. Each
 * long-running operation is split into a Begin member and an End member: Begin returns a
 * CalleAsyncResultCarrier, and the caller passes that carrier to the matching End to collect the
 * outcome. Completion is reported through a CallerAsyncCallbackHolder, and the caller's asyncState
 * travels along in its own carrier.
 */
using System;
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.FdtProgress;
using AppDomainExtension.Carriers.Parameter;
using Cynorix.Dtm;
using Fdt;
using Fdt.Frame;

namespace AppDomainExtension
{
    /// <summary>
    /// Topology of the frame as seen from the other domain. The DTM returned by EndGetDtm crosses
    /// as a remoteable, everything else inside carriers.
    /// </summary>
    internal interface ITopologyRemoteable
    {
        /// <summary>
        /// Parent, child and sibling queries, the DTM info list and device ident info are
        /// synchronous and cross the domain once each.
        /// </summary>
        ParameterCarrier<ParentTopologyNodes> GetParentNodes();
        ParameterCarrier<ChildTopologyNodes> GetChildNodes(ParameterCarrier<ChannelReference> channelReference);
        ParameterCarrier<SiblingTopologyNodes> GetSiblingNodes(ParameterCarrier<SiblingFilter> filter);
        ParameterCarrier<FdtList<DtmInfo>> GetDtmInfoList();
        /// <summary>
        /// The only Begin member that takes a CallerFdtProgressCallbackHolder in addition to the
        /// completion callback.
        /// </summary>
        CalleAsyncResultCarrier BeginGetSupportedTypes(ParameterCarrier<DtmInfo> dtmInfo, CallerFdtProgressCallbackHolder progress, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState);
        ParameterCarrier<FdtList<TypeInfo>> EndGetSupportedTypes(CalleAsyncResultCarrier asyncResult);
        ParameterCarrier<FdtList<DeviceIdentInfo>> GetDeviceIdentInfo(ParameterCarrier<Guid> typeId, ParameterCarrier<BusCategory> busCategory);
        /// <summary>
        /// Of the topology-changing pairs, only add returns a value from its End member, a carried
        /// Guid.
        /// </summary>
        CalleAsyncResultCarrier BeginAddChild(ParameterCarrier<TypeInfo> dtmTypeInfo, ParameterCarrier<ChannelReference> destinationChannel, ParameterCarrier<Guid> dtmSystemTagOfNewPredecessor, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState);
        ParameterCarrier<Guid> EndAddChild(CalleAsyncResultCarrier asyncResult);
        CalleAsyncResultCarrier BeginRepositionChild(ParameterCarrier<Guid> dtmSystemTagOfChildtoReposition, ParameterCarrier<Guid> dtmSystemTagOfNewPredecessor, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState);
        /// <summary>
        /// Reposition, remove and move have void End members, which still take the carrier returned
        /// by their Begin.
        /// </summary>
        void EndRepositionChild(CalleAsyncResultCarrier asyncResult);
        CalleAsyncResultCarrier BeginRemoveChild(ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<ChannelReference> sourceChannel, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState);
        void EndRemoveChild(CalleAsyncResultCarrier asyncResult);
        CalleAsyncResultCarrier BeginMoveChild(ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<ChannelReference> sourceChannel, ParameterCarrier<ChannelReference> destinationChannel, ParameterCarrier<Guid> dtmSystemTagOfNewPredecessor, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState);
        void EndMoveChild(CalleAsyncResultCarrier asyncResult);
        CalleAsyncResultCarrier BeginGetDtm(ParameterCarrier<Guid> dtmSystemTag, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState);
        IDtmProxyRemoteable EndGetDtm(CalleAsyncResultCarrier asyncResult);
    }
}
