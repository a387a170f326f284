/*
 * Proxy for a DTM UI function. Properties unwrap carriers on get and wrap values in new carriers
 * on set, and Dispose forwards to the marshaller. Init and close follow the Begin/End asynchronous
 * pattern through the base InvokeBegin and InvokeEnd helpers, each End call taking the
 * IAsyncResult from its Begin.
 */
using System;
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.CloseMeRequest;
using AppDomainExtension.Carriers.FdtProgress;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Marshaller;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;
using Fdt.Frame;

namespace AppDomainExtension
{
    internal partial class DtmUiFunctionProxy
    {
        public string DtmSystemGuiLabel 
		{ 
			get { return this.SafeGet<string>(this.Marshaller.DtmSystemGuiLabel); } 
			set { this.Marshaller.DtmSystemGuiLabel = ParameterCarrierFactory.Create<string>(value); }
		}

        public TraceEventType TraceLevel
        {
            get { return this.SafeGet<TraceEventType>(this.Marshaller.TraceLevel); }
            set { this.Marshaller.TraceLevel = ParameterCarrierFactory.Create<TraceEventType>(value); }
        }

        public void Dispose()
        {
            this.Marshaller.Dispose();
        }

        public IAsyncResult BeginInit(string dtmRootPath, int functionId, string initData, TypeInfo dtmTypeInfo, IDtmUiMessaging dtmUiMessaging, UserInfo userInfo, IFrame frame, CloseMeRequestHandler closeMeRequestCallback, Guid invokeId, bool showIdentificationArea, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            if (null != dtmUiMessaging)
            {
                // This runs before the begin call is forwarded, so the messaging object's UI
                // message types are loaded first, under the cross-app-domain category and with the
                // root path. With null messaging nothing is loaded, and the null is forwarded as
                // is.
                MessageTypeLoader.LoadMessageTypes(dtmUiMessaging.UiMessageTypes, MessageTypeLoader.LoadingCategory.CrossAppDomainProxy, dtmRootPath);
            }
            return this.InvokeBegin
                (this.Marshaller.BeginInit, dtmRootPath, functionId, initData, dtmTypeInfo, dtmUiMessaging, userInfo, frame, closeMeRequestCallback, invokeId, showIdentificationArea, progress, callback, asyncState);
        }

        /// <summary>
        /// Takes the IAsyncResult returned by BeginInit; the void End helper returns no value.
        /// </summary>
        public void EndInit(IAsyncResult asyncResult)
        {
            this.InvokeEndVoid(this.Marshaller.EndInit, asyncResult);
        }

        public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return this.InvokeBegin(this.Marshaller.BeginClose, progress, callback, asyncState);
        }

        /// <summary>
        /// Pairs with BeginClose and returns the FunctionResult from the marshaller's EndClose,
        /// read through the typed End helper.
        /// </summary>
        public FunctionResult EndClose(IAsyncResult asyncResult)
        {
            return this.InvokeEnd<FunctionResult>(this.Marshaller.EndClose, asyncResult);
        }
    }
}
