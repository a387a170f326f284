/*
 * Forwards one asynchronous scan operation, with begin, cancel and end steps, between the plain
 * IScanning interface and its remoteable form. ScanningProxy passes its arguments with the
 * matching ScanningMarshaller method to ProxyBase's helpers. ScanningMarshaller passes the
 * carriers with the real object's method to MarshallerBase's helpers. The handle from
 * BeginScanRequest is the one that CancelScanRequest and EndScanRequest take.
 */
namespace AppDomainExtension
{
    using System;
    using AppDomainExtension.Carriers.Parameter;
    using AppDomainExtension.Carriers.AsyncResult;
    using Cynorix.Communication;
    using AppDomainExtension.Carriers.FdtProgress;
    using AppDomainExtension.Carriers.AsyncCallback;
    using Fdt;
    using Cynorix.Dtm;
    
    internal class ScanningMarshaller : AppDomainExtension.Marshaller.MarshallerBase<Cynorix.Communication.IScanning>, IScanningRemoteable
    {
        internal ScanningMarshaller(Cynorix.Communication.IScanning realObject) : 
                base(realObject)
        {
        }
        
        public CalleAsyncResultCarrier BeginScanRequest(ParameterCarrier<ScanRequest> request, CallerFdtProgressCallbackHolder<FdtList<DeviceScanInfo>> progress, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
        {
            // Unlike the other Begin forwarders, this call names its type arguments explicitly:
            // the request type, and the device list type that types both the progress callback and
            // the End result.
            return this.InvokeBegin<ScanRequest, FdtList<DeviceScanInfo>>(RealObject.BeginScanRequest, request, progress, callback, asyncState);
        }
        public void CancelScanRequest(CalleAsyncResultCarrier asyncResult)
        {
            this.InvokeCancel(RealObject.CancelScanRequest, asyncResult);
        }
        public ParameterCarrier<FdtList<DeviceScanInfo>> EndScanRequest(CalleAsyncResultCarrier asyncResult)
        {
            return this.InvokeEnd(RealObject.EndScanRequest, asyncResult);
        }
    }
    
    internal class ScanningProxy : AppDomainExtension.Proxy.ProxyBase<IScanningRemoteable>, Cynorix.Communication.IScanning
    {
        internal ScanningProxy(IScanningRemoteable marshaller) : 
                base(marshaller)
        {
        }
        
        public System.IAsyncResult BeginScanRequest(Cynorix.Communication.ScanRequest request, Fdt.ProgressCallback<FdtList<DeviceScanInfo>> progress, System.AsyncCallback callback, object asyncState)
        {
            return this.InvokeBegin((Marshaller.BeginScanRequest), request, progress, callback, asyncState);
        }
        public void CancelScanRequest(System.IAsyncResult asyncResult)
        {
            this.InvokeCancel((Marshaller.CancelScanRequest), asyncResult);
        }
        /// <summary>
        /// Yields the FdtList of DeviceScanInfo unwrapped from the ParameterCarrier that the
        /// marshaller's EndScanRequest returns.
        /// </summary>
        public FdtList<DeviceScanInfo> EndScanRequest(System.IAsyncResult asyncResult)
        {
            return this.InvokeEnd((Marshaller.EndScanRequest), asyncResult);
        }
    }
}
