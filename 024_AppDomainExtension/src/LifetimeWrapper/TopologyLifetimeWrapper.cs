/*
 * Implements ITopology over a TopologyProxy. The synchronous queries for parent, child and sibling
 * nodes, the DtmInfo list and device ident info return the proxy's values directly. The Begin/End
 * pairs for supported types and for adding, repositioning, removing and moving children forward
 * arguments and results unchanged. Only EndGetDtm wraps its result, in a new
 * DtmProxyLifetimeWrapper. An IAsyncResult from a Begin call here is the proxy's and belongs to
 * its matching End call.
 */
using System;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Fdt.Frame;
using AppDomainExtension.Proxy;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class TopologyLifetimeWrapper : LifetimeWrapperBase<TopologyProxy>, ITopology
    {
        internal TopologyLifetimeWrapper(TopologyProxy proxy)
            : base(proxy)
        {
        }

        public ParentTopologyNodes GetParentNodes()
        {
            return Proxy.GetParentNodes();
        }

        public ChildTopologyNodes GetChildNodes(ChannelReference channelReference)
        {
            return Proxy.GetChildNodes(channelReference);
        }

        public SiblingTopologyNodes GetSiblingNodes(SiblingFilter filter)
        {
            return Proxy.GetSiblingNodes(filter);
        }

        public FdtList<DtmInfo> GetDtmInfoList()
        {
            return Proxy.GetDtmInfoList();
        }

        /// <summary>
        /// The progress callback goes to the proxy unwrapped, and EndGetSupportedTypes returns the
        /// proxy's TypeInfo list unchanged.
        /// </summary>
        public IAsyncResult BeginGetSupportedTypes(DtmInfo dtmInfo, ProgressCallback progress, AsyncCallback callback, Object asyncState)
        {
            return Proxy.BeginGetSupportedTypes(dtmInfo, progress, callback, asyncState);
        }

        public FdtList<TypeInfo> EndGetSupportedTypes(IAsyncResult asyncResult)
        {
            return Proxy.EndGetSupportedTypes(asyncResult);
        }

        public FdtList<DeviceIdentInfo> GetDeviceIdentInfo(Guid typeId, BusCategory busCategory)
        {
            return Proxy.GetDeviceIdentInfo(typeId, busCategory);
        }

        public IAsyncResult BeginAddChild(TypeInfo dtmTypeInfo, ChannelReference destinationChannel, Guid dtmSystemTagOfNewPredecessor, AsyncCallback callback, Object asyncState)
        {
            return Proxy.BeginAddChild(dtmTypeInfo, destinationChannel, dtmSystemTagOfNewPredecessor, callback, asyncState);
        }

        /// <summary>
        /// The Guid is returned as the proxy gives it, with no wrapper.
        /// </summary>
        public Guid EndAddChild(IAsyncResult asyncResult)
        {
            return Proxy.EndAddChild(asyncResult);
        }

        public IAsyncResult BeginRepositionChild(Guid dtmSystemTagOfChildtoReposition, Guid dtmSystemTagOfNewPredecessor, AsyncCallback callback, Object asyncState)
        {
            return Proxy.BeginRepositionChild(dtmSystemTagOfChildtoReposition, dtmSystemTagOfNewPredecessor, callback, asyncState);
        }

        public void EndRepositionChild(IAsyncResult asyncResult)
        {
            Proxy.EndRepositionChild(asyncResult);
        }

        public IAsyncResult BeginRemoveChild(Guid dtmSystemTag, ChannelReference sourceChannel, AsyncCallback callback, Object asyncState)
        {
            return Proxy.BeginRemoveChild(dtmSystemTag, sourceChannel, callback, asyncState);
        }

        public void EndRemoveChild(IAsyncResult asyncResult)
        {
            Proxy.EndRemoveChild(asyncResult);
        }

        /// <summary>
        /// Takes both the source and destination channels plus the new predecessor tag, and passes
        /// all of them to the proxy in the same order.
        /// </summary>
        public IAsyncResult BeginMoveChild(Guid dtmSystemTag, ChannelReference sourceChannel, ChannelReference destinationChannel, Guid dtmSystemTagOfNewPredecessor, AsyncCallback callback, Object asyncState)
        {
            return Proxy.BeginMoveChild(dtmSystemTag, sourceChannel, destinationChannel, dtmSystemTagOfNewPredecessor, callback, asyncState);
        }

        public void EndMoveChild(IAsyncResult asyncResult)
        {
            Proxy.EndMoveChild(asyncResult);
        }

        public IAsyncResult BeginGetDtm(Guid dtmSystemTag, AsyncCallback callback, Object asyncState)
        {
            return Proxy.BeginGetDtm(dtmSystemTag, callback, asyncState);
        }

        public IDtmProxy EndGetDtm(IAsyncResult asyncResult)
        {
            // The result is cast to DtmProxyProxy and wrapped without a null check, unlike the
            // property getters in FrameLifetimeWrapper.
            return new DtmProxyLifetimeWrapper((DtmProxyProxy) Proxy.EndGetDtm(asyncResult));
        }
    }
}
