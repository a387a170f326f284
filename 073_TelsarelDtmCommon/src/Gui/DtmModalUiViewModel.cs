/*
 * Provides the shared base for modal DTM user interfaces: it holds the UI function component,
 * translates resource tokens and sends DTM UI request messages asynchronously. Initialize stores
 * the component, takes the thread's UI culture, lets the derived class register translators, and
 * then sends an InitializeDtmUiRequest. When the send completes, its responses are handled as a
 * fire-and-forget DtmOperation on a thread-pool thread, and an InitializeDtmUiResponse fills the
 * device name and the two DTM-specific lines. Each send raises a running-operations counter and
 * lowers it once its responses are handled or the callback fails. PerformCloseOperation waits on
 * that counter before it marks the close operation completed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Functions;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Gui.Globalization;
using SydaRio.DtmManager.Gui.ViewModel;

namespace Telsarel.Dtm.Common.Gui
{
    /// <summary>
    /// Base ModalUiViewModel for all DTM UIs.
    /// </summary>
    public abstract class DtmModalUiViewModel : ViewModelElement, IResourceProvider
    {
        #region Private Members

        /// <summary>
        /// Lookups take the first translator whose ResourceModule matches, so if a module is
        /// registered twice the later translator is never used.
        /// </summary>
        private readonly IList<IResourceTranslator> _resourceTranslators = new List<IResourceTranslator>();
        /// <summary>
        /// Incremented once per SendRequestMessages call and decremented either in the response
        /// handler's finally block or in the send callback's catch block.
        /// </summary>
        private readonly RunningOperationsCounter _runningOperationsCounter = new RunningOperationsCounter();

        private string _deviceName;
        private string _dtmSpecificLine1;
        private string _dtmSpecificLine2;
        /// <summary>
        /// Set in Initialize from the thread's UI culture; AddResourceTranslator copies this value
        /// onto each translator, so a translator added before Initialize receives null.
        /// </summary>
        private CultureInfo _currentCulture;

        #endregion

        #region Public Properties

        public IUserInterfaceFunctionComponent UserInterfaceFunctionComponent { get; private set; }

        /// <summary>
        /// Guid.Empty before Initialize or while the component has no Function; this id is carried
        /// by the InitializeDtmUiRequest.
        /// </summary>
        public Guid InvokeId {
            get { return (UserInterfaceFunctionComponent != null && UserInterfaceFunctionComponent.Function != null) ? UserInterfaceFunctionComponent.Function.InvokeId : Guid.Empty; }
        }

        public IEnumerable<IResourceTranslator> ResourceTranslators {
            get { return _resourceTranslators; }
        }

        public CultureInfo CurrentCulture {
            get { return _currentCulture; }
            private set { _currentCulture = value; }
        }

        public string DeviceName {
            get { return _deviceName; }
            set { SetProperty(ref _deviceName, value, PropertyNames.DeviceName); }
        }

        public string DtmSpecificLine1 {
            get { return _dtmSpecificLine1; }
            set { SetProperty(ref _dtmSpecificLine1, value, PropertyNames.DtmSpecificLine1); }
        }

        public string DtmSpecificLine2 {
            get { return _dtmSpecificLine2; }
            set { SetProperty(ref _dtmSpecificLine2, value, PropertyNames.DtmSpecificLine2); }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Handles UI initialization. Common initialization implementation for all Dtm UIs is done here.
        /// </summary>
        public virtual void Initialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent)
        {
            // Must be set first: InvokeId, the messaging used by InitializeDtmUi and the logging
            // helpers all read this component.
            UserInterfaceFunctionComponent = userInterfaceFunctionComponent;

            // Order matters: the culture must exist before CreateResourceTranslators so
            // AddResourceTranslator can pass it on, and InitializeDtmUi sends CurrentCulture.Name.
            InitializeResourceTranslator();
            InitializeDtmUi();
        }

        /// <summary>
        /// Performs operations which need to be done when UI gets closed by user.
        /// </summary>
        public virtual void PerformCloseOperation(ManualDtmOperation operation, ProgressCallback progress)
        {
            // Waits on the running-operations counter so that sends still in flight are accounted
            // for before the operation is marked completed.
            WaitForPendingOperations();

            operation.SetCompleted();
        }

        /// <summary>
        /// Create all IResourceTranslators. Needs to be implemented by derived classes.
        /// </summary>
        protected abstract void CreateResourceTranslators();

        #endregion

        #region IResourceProvider

        /// <summary>
        /// ResourceTranslator for properties etc.
        /// </summary>
        public IResourceTranslator GetDefaultTranslator()
        {
            // The default translator is the one registered with an empty module name; this returns
            // null if none was added, and T(token) then builds its token with a null translator.
            return _resourceTranslators.FirstOrDefault(it => it.ResourceModule == "");
        }

        public IResourceTranslator GetTranslator(string resourceModule)
        {
            return _resourceTranslators.FirstOrDefault(it => it.ResourceModule == resourceModule);
        }

        public string TranslateToken(ResourceToken token)
        {
            // When no translator serves token.Module, the raw token text is returned unchanged;
            // for example, a token in an unregistered module comes back as its own key.
            var translator = _resourceTranslators.FirstOrDefault(it => it.ResourceModule == token.Module);

            if (translator != null)
                return translator.TranslateString(token.Token);

            return token.Token;
        }

        public string TranslateToken(ResourceToken token, CultureInfo culture)
        {
            var translator = _resourceTranslators.FirstOrDefault(it => it.ResourceModule == token.Module);

            if (translator != null)
                return translator.TranslateString(token.Token, culture);

            return token.Token;
        }

        #endregion

        #region Protected Helpers

        /// <summary>
        /// T builds a token bound to a translator (default or named module); C wraps a literal
        /// constant with no translator.
        /// </summary>
        protected GuiResourceToken T(string token)
        {
            return new GuiResourceToken(GetDefaultTranslator(), token);
        }

        protected GuiResourceToken T(string token, string resourceModule)
        {
            return new GuiResourceToken(GetTranslator(resourceModule), token);
        }

        protected GuiResourceToken C(string constant)
        {
            return new GuiResourceToken(constant);
        }

        protected void AddResourceTranslator(IResourceTranslator resourceTranslator)
        {
            // The culture is copied only at add time, so a translator sees the CurrentCulture
            // value that was set when it was registered.
            resourceTranslator.CurrentCulture = CurrentCulture;

            _resourceTranslators.Add(resourceTranslator);
        }

        protected void OperationStarted()
        {
            _runningOperationsCounter.Increment();
        }

        protected void OperationEnded()
        {
            _runningOperationsCounter.Decrement();
        }

        protected void WaitForPendingOperations()
        {
            _runningOperationsCounter.Wait();
        }

        #endregion

        #region Private Methods

        private void InitializeResourceTranslator()
        {
            CurrentCulture = Thread.CurrentThread.CurrentUICulture;

            CreateResourceTranslators();
        }

        private void InitializeDtmUi()
        {
            // Tells the DTM which UI instance is starting and which culture to use, for example
            // "de-DE".
            var request = new InitializeDtmUiRequest(InvokeId) { CultureName = CurrentCulture.Name };

            SendRequestMessages(new FdtList<DtmRequestMessage>(request));
        }

        protected virtual void SetModalResult(FunctionResult functionResult)
        {
            UserInterfaceFunctionComponent.Function.SetModalResult(functionResult);
        }

        protected virtual void SendCloseRequest()
        {
            UserInterfaceFunctionComponent.Function.SendCloseRequest();
        }

        protected virtual IAsyncResult SendRequestMessages(FdtList<DtmRequestMessage> requests)
        {
            // Counted before the send begins, so WaitForPendingOperations also covers a request
            // whose callback has not run yet.
            OperationStarted();

            return UserInterfaceFunctionComponent.DtmUiMessaging.BeginSendMessages(requests, null, SendMessagesCallback, null);
        }

        protected virtual void ProcessMessages(DtmResponseMessage dtmResponseMessage)
        {
            try {
                // Only initialize and error responses are acted on; any other response type is
                // ignored, and exceptions are logged rather than rethrown so the remaining
                // responses in the batch are still processed.
                if (dtmResponseMessage is InitializeDtmUiResponse) {
                    var initializeDtmUiResponse = (InitializeDtmUiResponse)dtmResponseMessage;

                    HandleInitializeDtmUiResponse(initializeDtmUiResponse);
                } else if (dtmResponseMessage is ErrorResponse) {
                    var errorResponse = dtmResponseMessage as ErrorResponse;

                    LogError(errorResponse.ErrorDescription);
                }
            } catch (Exception e) {
                LogException("ProcessMessages", e);
            }
        }

        protected virtual void HandleInitializeDtmUiResponse(InitializeDtmUiResponse initializeDtmUiResponse)
        {
            // A null response leaves the header properties unchanged.
            if (initializeDtmUiResponse != null) {
                DeviceName = initializeDtmUiResponse.DeviceName;
                DtmSpecificLine1 = initializeDtmUiResponse.DtmSpecificLine1;
                DtmSpecificLine2 = initializeDtmUiResponse.DtmSpecificLine2;
            }
        }

        private void SendMessagesCallback(IAsyncResult asyncResult)
        {
            try {
                // The responses are collected here, but they are processed in a separate
                // fire-and-forget DtmOperation on a thread-pool thread, not on this callback's
                // thread.
                var responses = UserInterfaceFunctionComponent.DtmUiMessaging.EndSendMessages(asyncResult);

                var operation = new DtmOperation("HandleResponses", (context) => {
                    // Calls the overload that takes the response list; that overload lowers the
                    // counter when it finishes.
                    SendMessagesCallback(responses); }
                );

                UserInterfaceFunctionComponent.DtmOperation.Start(operation, DtmOperationExecutionType.FireAndForget, DtmOperationThreadType.TreadFromThreadPool);
            } catch (Exception e) {
                // If EndSendMessages or starting the operation throws, no response handler will
                // run, so the counter is lowered here instead.
                LogException("SendMessagesCallback", e);

                OperationEnded();
            }
        }

        private void SendMessagesCallback(IEnumerable<DtmResponseMessage> responses)
        {
            try {
                foreach (var dtmResponseMessage in responses) {
                    ProcessMessages(dtmResponseMessage);
                }
            } catch (Exception e) {
                LogException("SendMessagesCallback", e);
            } finally {
                // Runs once per batch whatever happens during processing, which keeps the counter
                // balanced with the increment in SendRequestMessages.
                OperationEnded();
            }
        }

        protected virtual void LogError(string errorMessage)
        {
            // Logging is skipped without error when there is no component or logger, for example
            // before Initialize.
            if (UserInterfaceFunctionComponent != null && UserInterfaceFunctionComponent.Logger != null) {
                UserInterfaceFunctionComponent.Logger.LogError(GetType().Name, errorMessage);
            }
        }

        protected virtual void LogException(string classification, Exception exception)
        {
            if (UserInterfaceFunctionComponent != null && UserInterfaceFunctionComponent.Logger != null) {
                // Logs under the runtime type name, with the exception and its message.
                UserInterfaceFunctionComponent.Logger.LogError(GetType().Name, exception, exception.Message);
            }
        }

        #endregion
        
        #region ProperyNames
        
        /// <summary>
        /// Property names passed to SetProperty for change notification; bindings that use these
        /// names must match them.
        /// </summary>
        public static class PropertyNames
        {
            #region Public Constants

            public const string DeviceName = "DeviceName";
            public const string DtmSpecificLine1 = "DtmSpecificLine1";
            public const string DtmSpecificLine2 = "DtmSpecificLine2";

            #endregion
        }

        #endregion
    }
}
