/*
 * Exposes an IProcessImage object across the remoting boundary. The bus master list property is
 * wrapped into a carrier on read and unwrapped with SafeGet on write. The process-image-changed
 * event is relayed by one handler on the real object, which wraps each of its three arguments
 * separately before invoking the remote subscribers. Reading and writing process image info follow
 * the Begin/End pattern with an optional Cancel for reads. Each goes through base class helpers
 * that take the carrier returned by Begin.
 */
using System;

using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.FdtProgress;
using AppDomainExtension.Marshaller;

using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Ui;


namespace AppDomainExtension
{
    internal class ProcessImageMarshaller : MarshallerBase<IProcessImage>, IProcessImageRemoteable
    {
        #region IProcessImage Members

        /// <summary>
        /// Remote subscribers. Null means none, and it decides when the relay is attached to or
        /// removed from the real object.
        /// </summary>
        private ProcessImageChangedEventHandlerRemoteable _processImageChangedEventHandlerRemoteable = null;
        public event ProcessImageChangedEventHandlerRemoteable ProcessImageChanged
        {
            add
            {
                // Only the first remote subscriber attaches the relay, so the real object sees at
                // most one handler from this marshaller.
                if (_processImageChangedEventHandlerRemoteable == null)
                {
                    RealObject.ProcessImageChanged += new ProcessImageChangedEventHandler(RaiseProcessImageChanged);
                }
                _processImageChangedEventHandlerRemoteable += value;
            }
            remove
            {
                _processImageChangedEventHandlerRemoteable -= value;
                // The new delegate equals the relay added earlier because target and method match,
                // so the real object is unhooked when the last remote handler leaves.
                if (_processImageChangedEventHandlerRemoteable == null)
                {
                    RealObject.ProcessImageChanged -= new ProcessImageChangedEventHandler(RaiseProcessImageChanged);
                }
            }
        }

        internal ProcessImageMarshaller(IProcessImage realObject)
            :base(realObject) {}

        #region Properties
        public ParameterCarrier<FdtList<BusMasterInfo>> BusMasterInfo
        {
            get 
            {
                return ParameterCarrierFactory.Create<FdtList<BusMasterInfo>>(RealObject.BusMasterInfo);
            }
            set
            {
                RealObject.BusMasterInfo = SafeGet<FdtList<BusMasterInfo>>(value);
            }
        }
        #endregion Properties

        #region Events
        void RaiseProcessImageChanged(
            System.Guid dtmSystemTag, string masterId, Fdt.FdtList<Fdt.IdReference> changedProcessImageItems)
        {
            // Each argument gets its own carrier, so remote handlers receive three carriers rather
            // than the raw Guid, string and list.
            if (_processImageChangedEventHandlerRemoteable != null)
            {
                _processImageChangedEventHandlerRemoteable.Invoke(
                    ParameterCarrierFactory.Create<System.Guid>(dtmSystemTag),
                    ParameterCarrierFactory.Create<string>(masterId),
                    ParameterCarrierFactory.Create<Fdt.FdtList<Fdt.IdReference>>(changedProcessImageItems));
            }
        }
        #endregion Events
        #region Methods
		public CalleAsyncResultCarrier BeginGetProcessImageInfo(ParameterCarrier<string> masterId, CallerFdtProgressCallbackHolder progress, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
		{
			// The master id carrier and the progress, callback and state holders are given to the
			// base helper, which starts the real read.
			return InvokeBegin<string>(RealObject.BeginGetProcessImageInfo, masterId, progress, callback, asyncState);
		}
		public void CancelGetProcessImageInfo(CalleAsyncResultCarrier asyncResult)
		{
			// Cancel takes the same carrier that BeginGetProcessImageInfo returned, so it can
			// reach the pending operation on the real object.
			InvokeCancel(RealObject.CancelGetProcessImageInfo, asyncResult);
		}
		public ParameterCarrier<ProcessImageInfo> EndGetProcessImageInfo(CalleAsyncResultCarrier asyncResult)
		{
			// The ProcessImageInfo produced by the real End call comes back wrapped in a carrier.
			return InvokeEnd(RealObject.EndGetProcessImageInfo, asyncResult);
		}
		public void SetIOSignalInfo(ParameterCarrier<string> id, ParameterCarrier<string> frameApplicationTag, ParameterCarrier<bool> isLocked)
		{
			// A synchronous call; the three carriers are handed to the helper along with the real
			// method.
			InvokeSynchronousVoid(RealObject.SetIOSignalInfo, id, frameApplicationTag, isLocked);
		}
		public CalleAsyncResultCarrier BeginSetProcessImageInfo(ParameterCarrier<string> masterId, ParameterCarrier<ProcessImageInfo> processImageDescription, CallerFdtProgressCallbackHolder progress, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
		{
            // Two value carriers precede the callback holders, in the same order as the real Begin
            // method's parameters.
            return InvokeBegin<string, ProcessImageInfo>(RealObject.BeginSetProcessImageInfo, masterId, processImageDescription, progress, callback, asyncState);
		}
		public void EndSetProcessImageInfo(CalleAsyncResultCarrier asyncResult)
		{
			// It must receive the carrier from BeginSetProcessImageInfo. The write has no result,
			// so the void helper is used.
			InvokeEndVoid(RealObject.EndSetProcessImageInfo, asyncResult);
		}
        #endregion Methods	
        #endregion IProcessImage Members
	}
}
