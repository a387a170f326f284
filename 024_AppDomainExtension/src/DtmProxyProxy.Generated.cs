/*
 * Connects the DTM proxy, role access, frame, physical topology, process image validation and
 * dataset interfaces to the two sides of a remoting call. On one side, a marshaller holds the real
 * object as RealObject and implements a Remoteable interface. On the other side, a proxy holds a
 * remoteable as Marshaller and implements the original interface again. Plain values are packed
 * with ParameterCarrierFactory.Create on the marshaller side and unpacked with SafeGet on the
 * proxy side. Every read of a sub-object builds a fresh marshaller or proxy of the matching type,
 * and null passes through as null. Asynchronous Begin, End and Cancel calls, and synchronous
 * calls, are routed through Invoke helpers of the base classes, which handle the callbacks, state
 * and results.
 */
using AppDomainExtension;
using Fdt;
using Cynorix.Dtm;
using Fdt.Frame;
using Fdt.Frame.Storage;
using System;
using System.IO;
using System.Runtime.Remoting;
using AppDomainExtension.Proxy;
using AppDomainExtension.Marshaller;
using AppDomainExtension.Carriers;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.FdtProgress;

namespace AppDomainExtension
{
    /// <summary>
    /// Implements IDtmProxy on the caller side by forwarding each member to the IDtmProxyRemoteable
    /// passed to the constructor, which the base class exposes as Marshaller.
    /// </summary>
    internal class DtmProxyProxy : ProxyBase<IDtmProxyRemoteable>, IDtmProxy
    {
        internal DtmProxyProxy(IDtmProxyRemoteable marshaller) : base(marshaller)
        {
        }

        public System.Guid DtmSystemTag
        {
            // SafeGet turns what the remoteable returns back into a Guid; DtmSystemGuiLabel and
            // DtmType follow the same pattern with their own type argument.
            get { return this.SafeGet<System.Guid>(Marshaller.DtmSystemTag);}
        }
        
        public System.String DtmSystemGuiLabel
        {
            get { return this.SafeGet<System.String>(Marshaller.DtmSystemGuiLabel);}
        }
        
        public Cynorix.Dtm.TypeInfo DtmType
        {
            get { return this.SafeGet<Cynorix.Dtm.TypeInfo>(Marshaller.DtmType);}
        }
        
        public Cynorix.Dtm.DataAccess.IInstanceData InstanceData
        {
            get
            {
                // The remoteable is read once into a local, so the null check and the wrapper see
                // the same object. A new InstanceDataProxy is built on every read, so two reads
                // give two distinct wrapper instances around whatever the remoteable returned.
                var helperObject = Marshaller.InstanceData;
                
                if(helperObject != null) return new InstanceDataProxy(helperObject);
                return null;
            }
        }
        
        public Cynorix.Dtm.DataAccess.IDeviceData DeviceData
        {
            get
            {
                var helperObject = Marshaller.DeviceData;
                
                if(helperObject != null) return new DeviceDataProxy(helperObject);
                return null;
            }
        }
        
        public Cynorix.Dtm.Network.INetworkData NetworkData
        {
            get
            {
                var helperObject = Marshaller.NetworkData;
                
                if(helperObject != null) return new NetworkDataProxy(helperObject);
                return null;
            }
        }
        
        public Cynorix.Dtm.IO.IProcessData ProcessData
        {
            get
            {
                var helperObject = Marshaller.ProcessData;
                
                if(helperObject != null) return new ProcessDataProxy(helperObject);
                return null;
            }
        }
        
        /// <summary>
        /// HardwareInformation, Ports and DtmMessaging exist only on this proxy; the role view
        /// returned by GetDtmProxyRoleAccess offers just the other six sub-objects.
        /// </summary>
        public Cynorix.Dtm.IHardwareInformation HardwareInformation
        {
            get
            {
                var helperObject = Marshaller.HardwareInformation;
                
                if(helperObject != null) return new HardwareInformationProxy(helperObject);
                return null;
            }
        }
        
        public Cynorix.Dtm.IComparison Comparison
        {
            get
            {
                var helperObject = Marshaller.Comparison;
                
                if(helperObject != null) return new ComparisonProxy(helperObject);
                return null;
            }
        }
        
        public Cynorix.Dtm.IReporting Reporting
        {
            get
            {
                var helperObject = Marshaller.Reporting;
                
                if(helperObject != null) return new ReportingProxy(helperObject);
                return null;
            }
        }
        
        public Cynorix.Dtm.Network.IPorts Ports
        {
            get
            {
                var helperObject = Marshaller.Ports;
                
                if(helperObject != null) return new PortsProxy(helperObject);
                return null;
            }
        }
        
        public Cynorix.Dtm.IDtmMessaging DtmMessaging
        {
            get
            {
                var helperObject = Marshaller.DtmMessaging;
                
                if(helperObject != null) return new DtmMessagingProxy(helperObject);
                return null;
            }
        }
        
        /// <summary>
        /// Dispose only forwards to the remoteable, so what gets released is decided by the object
        /// behind it. When that object is a DtmProxyRoleAccessMarshaller, for example, the real
        /// object is disposed.
        /// </summary>
        public void Dispose()
        {
            Marshaller.Dispose();
        }
                 
        /// <summary>
        /// Returns a role view for roleId. The result is wrapped in a proxy, or is null if the
        /// remote side returns null.
        /// </summary>
        public Fdt.Frame.IDtmProxyRoleAccess GetDtmProxyRoleAccess(System.Guid roleId)
        {
            // roleId is packed into a carrier before the call, which mirrors how SafeGet unpacks
            // values on the way back.
            var helperObject = Marshaller.GetDtmProxyRoleAccess(ParameterCarrierFactory.Create(roleId));
            
            if(helperObject != null) return new DtmProxyRoleAccessProxy(helperObject);
            return null;
        }
    }
    
    /// <summary>
    /// Real-object side of the role access pair: it wraps an IDtmProxyRoleAccess so that its
    /// sub-objects can be handed out as Remoteable marshallers, which DtmProxyRoleAccessProxy then
    /// turns into proxies.
    /// </summary>
    internal class DtmProxyRoleAccessMarshaller : MarshallerBase<IDtmProxyRoleAccess>, IDtmProxyRoleAccessRemoteable
    {
        internal DtmProxyRoleAccessMarshaller(IDtmProxyRoleAccess realObject) : base(realObject)
        {
        }

        public IDeviceDataRemoteable DeviceData
        {
            get
            {
                // RealObject.DeviceData is read twice, once for the check and once for the
                // wrapper, so the real getter runs twice per remote read. Every marshaller getter
                // in this file uses this pattern, whereas the proxies read once into a local.
                if(RealObject.DeviceData != null) return new DeviceDataMarshaller(RealObject.DeviceData);
                return null;
            }
        }
        
        public IInstanceDataRemoteable InstanceData
        {
            get
            {
                if(RealObject.InstanceData != null) return new InstanceDataMarshaller(RealObject.InstanceData);
                return null;
            }
        }
        
        public INetworkDataRemoteable NetworkData
        {
            get
            {
                if(RealObject.NetworkData != null) return new NetworkDataMarshaller(RealObject.NetworkData);
                return null;
            }
        }
        
        public IProcessDataRemoteable ProcessData
        {
            get
            {
                if(RealObject.ProcessData != null) return new ProcessDataMarshaller(RealObject.ProcessData);
                return null;
            }
        }
        
        public IComparisonRemoteable Comparison
        {
            get
            {
                if(RealObject.Comparison != null) return new ComparisonMarshaller(RealObject.Comparison);
                return null;
            }
        }
        
        public IReportingRemoteable Reporting
        {
            get
            {
                if(RealObject.Reporting != null) return new ReportingMarshaller(RealObject.Reporting);
                return null;
            }
        }
        
        /// <summary>
        /// Disposes the real role access object itself. A DtmProxyRoleAccessProxy.Dispose that
        /// reaches this marshaller therefore ends the real object's use, not just the wrapper's.
        /// </summary>
        public void Dispose()
        {
            RealObject.Dispose();
        }
        
    }
    
    /// <summary>
    /// Caller-side view of one role. GetDtmProxyRoleAccess creates it around the remoteable it
    /// receives, and each getter wraps the returned remoteable in the matching data proxy, or
    /// returns null.
    /// </summary>
    internal class DtmProxyRoleAccessProxy : ProxyBase<IDtmProxyRoleAccessRemoteable>, IDtmProxyRoleAccess
    {
        internal DtmProxyRoleAccessProxy(IDtmProxyRoleAccessRemoteable marshaller) : base(marshaller)
        {
        }

        public Cynorix.Dtm.DataAccess.IDeviceData DeviceData
        {
            get
            {
                var helperObject = Marshaller.DeviceData;
                
                if(helperObject != null) return new DeviceDataProxy(helperObject);
                return null;
            }
        }
        
        public Cynorix.Dtm.DataAccess.IInstanceData InstanceData
        {
            get
            {
                var helperObject = Marshaller.InstanceData;
                
                if(helperObject != null) return new InstanceDataProxy(helperObject);
                return null;
            }
        }
        
        public Cynorix.Dtm.Network.INetworkData NetworkData
        {
            get
            {
                var helperObject = Marshaller.NetworkData;
                
                if(helperObject != null) return new NetworkDataProxy(helperObject);
                return null;
            }
        }
        
        public Cynorix.Dtm.IO.IProcessData ProcessData
        {
            get
            {
                var helperObject = Marshaller.ProcessData;
                
                if(helperObject != null) return new ProcessDataProxy(helperObject);
                return null;
            }
        }
        
        public Cynorix.Dtm.IComparison Comparison
        {
            get
            {
                var helperObject = Marshaller.Comparison;
                
                if(helperObject != null) return new ComparisonProxy(helperObject);
                return null;
            }
        }
        
        public Cynorix.Dtm.IReporting Reporting
        {
            get
            {
                var helperObject = Marshaller.Reporting;
                
                if(helperObject != null) return new ReportingProxy(helperObject);
                return null;
            }
        }
        
        public void Dispose()
        {
            Marshaller.Dispose();
        }
    }
    
    /// <summary>
    /// Real-object side of the frame pair, consumed by FrameProxy through IFrameRemoteable. Besides
    /// the six sub-object getters, it carries the FDT version as a ParameterCarrier.
    /// </summary>
    internal class FrameMarshaller : MarshallerBase<IFrame>, IFrameRemoteable
    {
        internal FrameMarshaller(IFrame realObject) : base(realObject)
        {
        }

        public IFrameUiRemoteable FrameUi
        {
            get
            {
                if(RealObject.FrameUi != null) return new FrameUiMarshaller(RealObject.FrameUi);
                return null;
            }
        }
        
        public ITopologyRemoteable Topology
        {
            get
            {
                if(RealObject.Topology != null) return new TopologyMarshaller(RealObject.Topology);
                return null;
            }
        }
        
        public ITraceRemoteable Trace
        {
            get
            {
                if(RealObject.Trace != null) return new TraceMarshaller(RealObject.Trace);
                return null;
            }
        }
        
        public IAuditTrailRemoteable AuditTrail
        {
            get
            {
                if(RealObject.AuditTrail != null) return new AuditTrailMarshaller(RealObject.AuditTrail);
                return null;
            }
        }
        
        public IProcessImageValidationRemoteable ProcessImageValidation
        {
            get
            {
                if(RealObject.ProcessImageValidation != null) return new ProcessImageValidationMarshaller(RealObject.ProcessImageValidation);
                return null;
            }
        }
        
        public IPhysicalTopologyRemoteable PhysicalTopology
        {
            get
            {
                if(RealObject.PhysicalTopology != null) return new PhysicalTopologyMarshaller(RealObject.PhysicalTopology);
                return null;
            }
        }
        
        public ParameterCarrier<System.Version> FdtVersion
        {
            // The real Version is packed on every read; FrameProxy.FdtVersion unpacks it again
            // with SafeGet.
            get { return ParameterCarrierFactory.Create(RealObject.FdtVersion);}
        }
    }
    
    /// <summary>
    /// Caller-side IFrame. Each sub-object getter reads the remoteable once and wraps a non-null
    /// result, so callers get null wherever the real frame returned null for that member.
    /// </summary>
    internal class FrameProxy : ProxyBase<IFrameRemoteable>, IFrame
    {
        internal FrameProxy(IFrameRemoteable marshaller) : base(marshaller)
        {
        }

        public Fdt.Frame.Ui.IFrameUi FrameUi
        {
            get
            {
                var helperObject = Marshaller.FrameUi;
                
                if(helperObject != null) return new FrameUiProxy(helperObject);
                return null;
            }
        }
        
        public Fdt.Frame.ITopology Topology
        {
            get
            {
                var helperObject = Marshaller.Topology;
                
                if(helperObject != null) return new TopologyProxy(helperObject);
                return null;
            }
        }
        
        public Fdt.Frame.ITrace Trace
        {
            get
            {
                var helperObject = Marshaller.Trace;
                
                if(helperObject != null) return new TraceProxy(helperObject);
                return null;
            }
        }
        
        public Fdt.Frame.IAuditTrail AuditTrail
        {
            get
            {
                var helperObject = Marshaller.AuditTrail;
                
                if(helperObject != null) return new AuditTrailProxy(helperObject);
                return null;
            }
        }
        
        public Fdt.Frame.IProcessImageValidation ProcessImageValidation
        {
            get
            {
                var helperObject = Marshaller.ProcessImageValidation;
                
                if(helperObject != null) return new ProcessImageValidationProxy(helperObject);
                return null;
            }
        }
        
        public Fdt.Frame.IPhysicalTopology PhysicalTopology
        {
            get
            {
                var helperObject = Marshaller.PhysicalTopology;
                
                if(helperObject != null) return new PhysicalTopologyProxy(helperObject);
                return null;
            }
        }
        
        public System.Version FdtVersion
        {
            // Unpacks the carried version from FrameMarshaller.FdtVersion back into a
            // System.Version.
            get { return this.SafeGet<System.Version>(Marshaller.FdtVersion);}
        }
    }
    
    /// <summary>
    /// Real-object side of physical topology. Each Begin hands InvokeBegin the real Begin method,
    /// the carried arguments, the caller's callback holder and the carried state, and returns a
    /// CalleAsyncResultCarrier. Each End passes that carrier back together with the real End
    /// method.
    /// </summary>
    internal class PhysicalTopologyMarshaller : MarshallerBase<IPhysicalTopology>, IPhysicalTopologyRemoteable
    {
        internal PhysicalTopologyMarshaller(IPhysicalTopology realObject) : base(realObject)
        {
        }

        public CalleAsyncResultCarrier BeginAddConnection(ParameterCarrier<Fdt.Frame.Connection> newConnection, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
        {
            return InvokeBegin(RealObject.BeginAddConnection, newConnection, callback, asyncState);
        }
        
        public void EndAddConnection(CalleAsyncResultCarrier asyncResult)
        {
            InvokeEndVoid(RealObject.EndAddConnection, asyncResult);
        }
        
        public CalleAsyncResultCarrier BeginMoveConnection(ParameterCarrier<Fdt.Frame.Connection> oldConnection, ParameterCarrier<Fdt.Frame.Connection> newConnection, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
        {
            // The connection carriers are forwarded in the order old then new, matching the
            // parameters of the real BeginMoveConnection.
            return InvokeBegin(RealObject.BeginMoveConnection, oldConnection, newConnection, callback, asyncState);
        }
        
        public void EndMoveConnection(CalleAsyncResultCarrier asyncResult)
        {
            InvokeEndVoid(RealObject.EndMoveConnection, asyncResult);
        }
        
        public CalleAsyncResultCarrier BeginRemoveConnection(ParameterCarrier<Fdt.Frame.Connection> oldConnection, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
        {
            return InvokeBegin(RealObject.BeginRemoveConnection, oldConnection, callback, asyncState);
        }
        
        public void EndRemoveConnection(CalleAsyncResultCarrier asyncResult)
        {
            InvokeEndVoid(RealObject.EndRemoveConnection, asyncResult);
        }
        
        public CalleAsyncResultCarrier BeginGetConnections(ParameterCarrier<Fdt.Frame.TopologyNode> device, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
        {
            return InvokeBegin(RealObject.BeginGetConnections, device, callback, asyncState);
        }
        
        /// <summary>
        /// InvokeEnd is used here instead of InvokeEndVoid because the real EndGetConnections
        /// returns a list, which goes back to the caller in a carrier.
        /// </summary>
        public ParameterCarrier<Fdt.FdtList<Fdt.Frame.Connection>> EndGetConnections(CalleAsyncResultCarrier asyncResult)
        {
            return InvokeEnd(RealObject.EndGetConnections, asyncResult);
        }
    }
    
    /// <summary>
    /// Caller-side IPhysicalTopology. Callers follow the usual pattern: call Begin, then pass the
    /// IAsyncResult it returned to the matching End. The translation of callback, state and result
    /// to and from the remoteable is done by the ProxyBase Invoke helpers.
    /// </summary>
    internal class PhysicalTopologyProxy : ProxyBase<IPhysicalTopologyRemoteable>, IPhysicalTopology
    {
        internal PhysicalTopologyProxy(IPhysicalTopologyRemoteable marshaller) : base(marshaller)
        {
        }

        public System.IAsyncResult BeginAddConnection(Fdt.Frame.Connection newConnection, System.AsyncCallback callback, System.Object asyncState)
        {
            // The explicit type argument names the type of the carried parameter, the Connection.
            // callback and asyncState are passed to InvokeBegin as a plain AsyncCallback and
            // object.
            return InvokeBegin<Fdt.Frame.Connection>(Marshaller.BeginAddConnection, newConnection, callback, asyncState);
        }
        
        public void EndAddConnection(System.IAsyncResult asyncResult)
        {
            InvokeEndVoid(Marshaller.EndAddConnection, asyncResult);
        }
        
        public System.IAsyncResult BeginMoveConnection(Fdt.Frame.Connection oldConnection, Fdt.Frame.Connection newConnection, System.AsyncCallback callback, System.Object asyncState)
        {
            // There is one type argument per carried parameter, in the same old-then-new order as
            // the marshaller's BeginMoveConnection.
            return InvokeBegin<Fdt.Frame.Connection,Fdt.Frame.Connection>(Marshaller.BeginMoveConnection, oldConnection, newConnection, callback, asyncState);
        }
        
        public void EndMoveConnection(System.IAsyncResult asyncResult)
        {
            InvokeEndVoid(Marshaller.EndMoveConnection, asyncResult);
        }
        
        public System.IAsyncResult BeginRemoveConnection(Fdt.Frame.Connection oldConnection, System.AsyncCallback callback, System.Object asyncState)
        {
            return InvokeBegin<Fdt.Frame.Connection>(Marshaller.BeginRemoveConnection, oldConnection, callback, asyncState);
        }
        
        public void EndRemoveConnection(System.IAsyncResult asyncResult)
        {
            InvokeEndVoid(Marshaller.EndRemoveConnection, asyncResult);
        }
        
        public System.IAsyncResult BeginGetConnections(Fdt.Frame.TopologyNode device, System.AsyncCallback callback, System.Object asyncState)
        {
            return InvokeBegin<Fdt.Frame.TopologyNode>(Marshaller.BeginGetConnections, device, callback, asyncState);
        }
        
        public Fdt.FdtList<Fdt.Frame.Connection> EndGetConnections(System.IAsyncResult asyncResult)
        {
            // The result type is inferred from the marshaller's EndGetConnections, whose carrier
            // holds an FdtList of Connection.
            return InvokeEnd(Marshaller.EndGetConnections, asyncResult);
        }
    }
    
    /// <summary>
    /// Real-object side of process image validation. Unlike physical topology, it also forwards a
    /// progress callback holder, and it can cancel an ongoing validation through InvokeCancel.
    /// </summary>
    internal class ProcessImageValidationMarshaller : MarshallerBase<IProcessImageValidation>, IProcessImageValidationRemoteable
    {
        internal ProcessImageValidationMarshaller(IProcessImageValidation realObject) : base(realObject)
        {
        }

        public CalleAsyncResultCarrier BeginValidateProcessImage(ParameterCarrier<Cynorix.Dtm.ProcessImage.ProcessImageInfo> processImageInfo, CallerFdtProgressCallbackHolder progress, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
        {
            // Argument order is info, progress, callback, state. The progress holder gives the
            // real validation a way to report to the caller's ProgressCallback.
            return InvokeBegin(RealObject.BeginValidateProcessImage, processImageInfo, progress, callback, asyncState);
        }
        
        public void CancelValidateProcessImage(CalleAsyncResultCarrier asyncResult)
        {
            // Cancellation is identified by the same carrier that BeginValidateProcessImage
            // returned.
            InvokeCancel(RealObject.CancelValidateProcessImage, asyncResult);
        }
        
        public ParameterCarrier<System.Boolean> EndValidateProcessImage(CalleAsyncResultCarrier asyncResult)
        {
            return InvokeEnd(RealObject.EndValidateProcessImage, asyncResult);
        }
    }
    
    internal class ProcessImageValidationProxy : ProxyBase<IProcessImageValidationRemoteable>, IProcessImageValidation
    {
        internal ProcessImageValidationProxy(IProcessImageValidationRemoteable marshaller) : base(marshaller)
        {
        }

        public System.IAsyncResult BeginValidateProcessImage(Cynorix.Dtm.ProcessImage.ProcessImageInfo processImageInfo, Fdt.ProgressCallback progress, System.AsyncCallback callback, System.Object asyncState)
        {
            // Only processImageInfo is named as a type argument. The ProgressCallback, like
            // callback and asyncState, is handed to InvokeBegin as is.
            return InvokeBegin<Cynorix.Dtm.ProcessImage.ProcessImageInfo>(Marshaller.BeginValidateProcessImage, processImageInfo, progress, callback, asyncState);
        }
        
        public void CancelValidateProcessImage(System.IAsyncResult asyncResult)
        {
            InvokeCancel(Marshaller.CancelValidateProcessImage, asyncResult);
        }
        
        public System.Boolean EndValidateProcessImage(System.IAsyncResult asyncResult)
        {
            // The validation outcome arrives from the remoteable as a carried Boolean and is
            // returned as a plain bool.
            return InvokeEnd(Marshaller.EndValidateProcessImage, asyncResult);
        }
    }
    
    /// <summary>
    /// Real-object side of a dataset. It forwards the format id, the two subset dictionaries, the
    /// transaction calls and three transaction events, and it re-raises each real event to remote
    /// handlers, packing event arguments into carriers.
    /// </summary>
    internal class DatasetMarshaller : MarshallerBase<IDataset>, IDatasetRemoteable
    {
        /// <summary>
        /// Holds the combined remote handlers for TransactionStarted. RaiseTransactionStarted is
        /// hooked to the real event from the add that finds this field null until a remove brings
        /// it back to null.
        /// </summary>
        private TransactionStartedEventHandlerRemoteable _transactionStartedEventHandlerRemoteable;
        public event TransactionStartedEventHandlerRemoteable TransactionStarted
        {
            add
            {
                // Hooking the real event only when the field is still null keeps one subscription
                // for any number of handlers. For example, adding handlers A then B subscribes
                // once, and the real event then reaches both through the combined delegate.
                if(_transactionStartedEventHandlerRemoteable == null) RealObject.TransactionStarted += RaiseTransactionStarted;
                _transactionStartedEventHandlerRemoteable += value;
            }
            remove
            {
                _transactionStartedEventHandlerRemoteable -= value;
                // Once removal brings the combined delegate to null, the marshaller unsubscribes
                // from the real event, so the real dataset stops calling into it. Removing only A
                // leaves B and the subscription in place; removing B as well unsubscribes.
                if(_transactionStartedEventHandlerRemoteable == null) RealObject.TransactionStarted -= RaiseTransactionStarted;
            }
        }
        private TransactionCommittedEventHandlerRemoteable _transactionCommittedEventHandlerRemoteable;
        public event TransactionCommittedEventHandlerRemoteable TransactionCommitted
        {
            add
            {
                // Uses the same add/remove scheme as TransactionStarted, so the real
                // TransactionCommitted event is hooked only while the committed handler field is
                // non-null.
                if(_transactionCommittedEventHandlerRemoteable == null) RealObject.TransactionCommitted += RaiseTransactionCommitted;
                _transactionCommittedEventHandlerRemoteable += value;
            }
            remove
            {
                _transactionCommittedEventHandlerRemoteable -= value;
                if(_transactionCommittedEventHandlerRemoteable == null) RealObject.TransactionCommitted -= RaiseTransactionCommitted;
            }
        }
        private TransactionClosedEventHandlerRemoteable _transactionClosedEventHandlerRemoteable;
        public event TransactionClosedEventHandlerRemoteable TransactionClosed
        {
            add
            {
                // Uses the same scheme again for TransactionClosed, with its own handler field and
                // RaiseTransactionClosed.
                if(_transactionClosedEventHandlerRemoteable == null) RealObject.TransactionClosed += RaiseTransactionClosed;
                _transactionClosedEventHandlerRemoteable += value;
            }
            remove
            {
                _transactionClosedEventHandlerRemoteable -= value;
                if(_transactionClosedEventHandlerRemoteable == null) RealObject.TransactionClosed -= RaiseTransactionClosed;
            }
        }
        
        internal DatasetMarshaller(IDataset realObject) : base(realObject)
        {
        }

        public ParameterCarrier<System.Guid> FormatId
        {
            get { return ParameterCarrierFactory.Create(RealObject.FormatId);}
            // The setter unpacks the incoming carrier with SafeGet before assigning it to the real
            // dataset, the reverse of the getter, which packs the real Guid.
            set { RealObject.FormatId = SafeGet<System.Guid>(value);}
        }
        
        public IDataSubsetDictionaryRemoteable InstanceData
        {
            get
            {
                // InstanceData and BulkData are both wrapped by the same
                // DataSubsetDictionaryMarshaller type, each around its own real dictionary and
                // freshly on every read.
                if(RealObject.InstanceData != null) return new DataSubsetDictionaryMarshaller(RealObject.InstanceData);
                return null;
            }
        }
        
        public IDataSubsetDictionaryRemoteable BulkData
        {
            get
            {
                if(RealObject.BulkData != null) return new DataSubsetDictionaryMarshaller(RealObject.BulkData);
                return null;
            }
        }
        
        private void RaiseTransactionStarted()
        {
            // The null check covers a call from the real event that arrives while no remote
            // handler is registered.
            if(_transactionStartedEventHandlerRemoteable != null)
            {
                _transactionStartedEventHandlerRemoteable();
            }
        }
        
        private void RaiseTransactionCommitted(Fdt.FdtList<Fdt.Frame.Storage.DataSubsetInfo> subsetsChanged)
        {
            if(_transactionCommittedEventHandlerRemoteable != null)
            {
                // The real list of changed subsets is packed into a carrier before the remote
                // handlers see it, matching the carrier-based signature of
                // TransactionCommittedEventHandlerRemoteable.
                _transactionCommittedEventHandlerRemoteable(ParameterCarrierFactory.Create(subsetsChanged));
            }
        }
        
        private void RaiseTransactionClosed()
        {
            if(_transactionClosedEventHandlerRemoteable != null)
            {
                _transactionClosedEventHandlerRemoteable();
            }
        }
                 
        public ParameterCarrier<Fdt.Frame.Storage.LockResult> StartTransaction()
        {
            // InvokeSynchronous calls the real StartTransaction on the spot and returns its
            // LockResult in a carrier.
            return InvokeSynchronous(RealObject.StartTransaction);
        }
         
        public void CommitTransaction()
        {
            InvokeSynchronousVoid(RealObject.CommitTransaction);
        }
         
        public void CloseTransaction(ParameterCarrier<System.Boolean> commitData)
        {
            // The carried commitData flag is handed with the real CloseTransaction to
            // InvokeSynchronousVoid, and no result comes back to the caller.
            InvokeSynchronousVoid(RealObject.CloseTransaction, commitData);
        }
    }
}
