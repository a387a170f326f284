using System; 

using Fdt; 
using Cynorix.Dtm; 
using Fdt.Frame; 
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Ui; 

using AppDomainExtension.Proxy;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.FdtProgress;
using AppDomainExtension.Marshaller;

namespace AppDomainExtension
{
	internal class ProcessImageProxy : ProxyBase<IProcessImageRemoteable>, IProcessImage
	{
        #region IProcessImage Members
        /// <summary>
        /// Local subscribers. Null means none, and it gates the subscription to the marshaller.
        /// </summary>
        private ProcessImageChangedEventHandler _processImageChangedEventHandler = null;
        public event ProcessImageChangedEventHandler ProcessImageChanged
        {
            add
            {
                // The relay is attached to the marshaller on the first local subscription only.
                if (_processImageChangedEventHandler == null)
                {
                    Marshaller.ProcessImageChanged += new ProcessImageChangedEventHandlerRemoteable(RaiseProcessImageChanged);
                }
                _processImageChangedEventHandler += value;
            }
            remove
            {
                _processImageChangedEventHandler -= value;
                // The last local removal detaches the relay. The fresh delegate matches the
                // original by target and method.
                if (_processImageChangedEventHandler == null)
                {
                    Marshaller.ProcessImageChanged -= new ProcessImageChangedEventHandlerRemoteable(RaiseProcessImageChanged);
                }
            }
        }

		internal ProcessImageProxy(IProcessImageRemoteable marshaller)
            : base(marshaller)	{}

        #region Properties
		public FdtList<BusMasterInfo> BusMasterInfo
		{
			get
			{
                return SafeGet<FdtList<BusMasterInfo>>(Marshaller.BusMasterInfo);
			}
			set
			{
                // Assignment wraps the list with the factory, mirroring the unwrap done by the
                // marshaller's setter.
                Marshaller.BusMasterInfo = ParameterCarrierFactory.Create<FdtList<BusMasterInfo>>(value);
			}
		}
        #endregion Properties

        #region Events
        private void RaiseProcessImageChanged(ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<string> masterId, ParameterCarrier<FdtList<IdReference>> changedProcessImageItems)
        {
            if (_processImageChangedEventHandler != null)
            {
                // All three carriers are unwrapped before local handlers run, so they receive the
                // same plain types the real IProcessImage event uses.
                _processImageChangedEventHandler(SafeGet<Guid>(dtmSystemTag), SafeGet<string>(masterId), SafeGet<FdtList<IdReference>>(changedProcessImageItems));
            }
        }
        #endregion Events
        #region Methods
		public IAsyncResult BeginGetProcessImageInfo(string masterId, ProgressCallback progress, AsyncCallback callback, object asyncState)
		{
			// Takes the plain IAsyncResult-pattern arguments, which the base helper passes to the
			// marshaller's Begin method.
			return InvokeBegin<string>(Marshaller.BeginGetProcessImageInfo, masterId, progress, callback, asyncState);
		}
		public void CancelGetProcessImageInfo(IAsyncResult asyncResult)
		{
			// The IAsyncResult given here must be the one returned by BeginGetProcessImageInfo.
			InvokeCancel(Marshaller.CancelGetProcessImageInfo, asyncResult);
		}
		public ProcessImageInfo EndGetProcessImageInfo(IAsyncResult asyncResult)
		{
			// The explicit type argument names the unwrapped result the helper returns from the
			// marshaller's carrier.
			return InvokeEnd<ProcessImageInfo>(Marshaller.EndGetProcessImageInfo, asyncResult);
		}
		public void SetIOSignalInfo(System.String id, System.String frameApplicationTag, System.Boolean isLocked)
		{
			InvokeSynchronousVoid(Marshaller.SetIOSignalInfo, id, frameApplicationTag, isLocked);
		}
		public IAsyncResult BeginSetProcessImageInfo(string masterId, ProcessImageInfo processImageDescription, ProgressCallback progress, AsyncCallback callback, object asyncState)
		{
            // Type arguments follow the order of the two value parameters passed before the
            // callbacks.
            return InvokeBegin<string, ProcessImageInfo>(Marshaller.BeginSetProcessImageInfo, masterId, processImageDescription, progress, callback, asyncState);
		}
		public void EndSetProcessImageInfo(IAsyncResult asyncResult)
		{
			// The void End helper completes the write and returns nothing.
			InvokeEndVoid(Marshaller.EndSetProcessImageInfo, asyncResult);
		}
        #endregion Methods	
        #endregion IProcessImage Members
	}
}
