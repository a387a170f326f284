/*
 * Marshaller for the base IDtmUiFunction contract. It wraps property values into ParameterCarrier
 * objects on the way out and unwraps incoming carriers with SafeGet on the way in. The init and
 * close operations follow the Begin/End asynchronous pattern through base class helpers. The
 * CalleAsyncResultCarrier returned by a Begin call is the one the caller passes back to the
 * matching End. Control-function and modal marshallers derive from it.
 */
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.CloseMeRequest;
using AppDomainExtension.Carriers.FdtProgress;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Carriers.AsyncResult;
using System;
using System.Diagnostics;
using AppDomainExtension.Marshaller;

using Fdt;
using Cynorix.Dtm;
using Fdt.Frame;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Ui;
using Cynorix.Dtm.Functions;


namespace AppDomainExtension
{
    internal class DtmUiFunctionMarshaller : MarshallerBase<Cynorix.Dtm.Ui.IDtmUiFunction>, IDtmUiFunctionRemoteable
    {
        internal DtmUiFunctionMarshaller(IDtmUiFunction realObject)
            :base(realObject) {}

        #region Properties
        public ParameterCarrier<string> DtmSystemGuiLabel
        {
            get 
            {
                // Getter and setter are symmetric: a carrier is created on read and unwrapped on
                // write.
                return ParameterCarrierFactory.Create<string>(RealObject.DtmSystemGuiLabel);
            }
            set
            {
                RealObject.DtmSystemGuiLabel = SafeGet<string>(value);
            }
        }
        public ParameterCarrier<Fdt.Frame.TraceEventType> TraceLevel
        {
            get 
            {
                return ParameterCarrierFactory.Create<Fdt.Frame.TraceEventType>(RealObject.TraceLevel);
            }
            set
            {
                RealObject.TraceLevel = SafeGet<Fdt.Frame.TraceEventType>(value);
            }
        }
        #endregion Properties

		public void Dispose()
		{
			// Disposal only passes through when the real object implements IDisposable. Otherwise
			// the call does nothing.
			IDisposable disposable = RealObject as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}

		#region Methods
		/// <summary>
		/// Arguments typed as remoteable interfaces or caller callback holders pass through
		/// unwrapped, unlike the value parameters, which arrive as carriers.
		/// </summary>
		public CalleAsyncResultCarrier BeginInit(ParameterCarrier<string> dtmRootPath, ParameterCarrier<int> functionId, ParameterCarrier<string> initData, ParameterCarrier<TypeInfo> dtmTypeInfo, IDtmUiMessagingRemoteable dtmUiMessaging, ParameterCarrier<UserInfo> userInfo, IFrameRemoteable frame, CallerCloseMeRequestCallbackHolder closeMeRequestCallback, ParameterCarrier<Guid> invokeId, ParameterCarrier<bool> showIdentificationArea, CallerFdtProgressCallbackHolder progress, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
		{
            // All thirteen arguments, including progress, callback and asyncState, are handed to
            // the base helper in the real method's order.
            return InvokeBegin(RealObject.BeginInit, dtmRootPath, functionId, initData, dtmTypeInfo, dtmUiMessaging, userInfo, frame, closeMeRequestCallback, invokeId, showIdentificationArea, progress, callback, asyncState);
		}
		public void EndInit(CalleAsyncResultCarrier asyncResult)
		{
			// The carrier must be the one returned by BeginInit, since it is what the helper
			// resolves back to the real object's async result.
			InvokeEndVoid(RealObject.EndInit, asyncResult);
		}
		public CalleAsyncResultCarrier BeginClose(CallerFdtProgressCallbackHolder progress, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
		{
			return InvokeBegin(RealObject.BeginClose, progress, callback, asyncState);
		}
		public ParameterCarrier<FunctionResult> EndClose(CalleAsyncResultCarrier asyncResult)
		{
			// The FunctionResult from the real EndClose is returned to the caller as a carrier.
			return InvokeEnd(RealObject.EndClose, asyncResult);
		}
		#endregion Methods
	}
}
