/*
 * Base view model for a modal DTM user interface. It binds to a user-interface function component,
 * builds resource translators for the thread's UI culture, and asks the DTM for header data (a
 * device name and two specific lines) through an asynchronous message exchange. Initialize must
 * run first, because requests, translators and log calls all go through the component it stores.
 * Each request sent through SendRequestMessages counts as running until its responses are
 * processed on a separate DTM operation thread. Closing waits for that count to drain before it
 * completes. Derived classes supply the translators and may extend message handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Functions;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Gui;
using System.Globalization;
using System.Threading;
using SydaRio.DtmManager.Gui.ViewModel;
using SydaRio.DtmManager.Globalization;

namespace SydaRio.DtmManager.Gui.ViewModel
{
    public abstract class DtmModalUiViewModel : ViewModelElement, IResourceProvider
    {
        private readonly IList<IResourceTranslator> _resourceTranslators = new List<IResourceTranslator>();
        /// <summary>
        /// Counts requests whose responses have not been fully handled. It is incremented in
        /// SendRequestMessages and decremented once per request, either after its responses are
        /// processed or when receiving them fails.
        /// </summary>
        private readonly RunningOperationsCounter _runningOperationsCounter = new RunningOperationsCounter();
        private string _deviceName;
        private string _dtmSpecificLine1;
        private string _dtmSpecificLine2;
        private CultureInfo _currentCulture;

        #region Constructor
 
        protected DtmModalUiViewModel()
        {
        }

        #endregion

 
        #region Properties

        public IUserInterfaceFunctionComponent UserInterfaceFunctionComponent { get; private set; }

        /// <summary>
        /// Returns Guid.Empty while there is no component or the component has no function. The
        /// initialize request is built with this id.
        /// </summary>
        public Guid InvokeId
        {
            get
            {
                return UserInterfaceFunctionComponent != null && UserInterfaceFunctionComponent.Function != null
                           ? UserInterfaceFunctionComponent.Function.InvokeId
                           : Guid.Empty;
            }
        }

        public IEnumerable<IResourceTranslator> ResourceTranslators
        {
            get { return _resourceTranslators; }
        }

        /// <summary>
        /// Null until Initialize copies the thread's UI culture; the private setter means only that
        /// step changes it.
        /// </summary>
        public CultureInfo CurrentCulture
        {
            get { return _currentCulture; }
            private set
            {
                _currentCulture = value;
            }
        }

        public string DeviceName
        {
            get { return _deviceName; }
            set
            {
                SetProperty(ref _deviceName, value, PropertyNames.DeviceName);
            }
        }

        public string DtmSpecificLine1
        {
            get { return _dtmSpecificLine1; }
            set
            {
                SetProperty(ref _dtmSpecificLine1, value, PropertyNames.DtmSpecificLine1);
            }
        }

        public string DtmSpecificLine2
        {
            get { return _dtmSpecificLine2; }
            set
            {
                SetProperty(ref _dtmSpecificLine2, value, PropertyNames.DtmSpecificLine2);
            }
        }

        #endregion

        #region Abstract

        protected abstract void CreateResourceTranslators();

        #endregion
 
        #region Initialization/Close

        #region Initialization

        /// <summary>
        /// The component must be stored first, because InvokeId, the translators' setup and the
        /// messaging used by the request all depend on it.
        /// </summary>
        public void Initialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent)
        {
            UserInterfaceFunctionComponent = userInterfaceFunctionComponent;
            InitializeResourceTranslator();
            InitializeDtmUi();
        }

        /// <summary>
        /// Only InitializeDtmUiResponse and ErrorResponse are acted on; any other response type is
        /// ignored. Exceptions are logged and not rethrown, so one bad response does not stop the
        /// loop over the remaining responses.
        /// </summary>
        protected virtual void ProcessMessages(DtmResponseMessage dtmResponseMessage)
        {
            try
            {
                if (dtmResponseMessage is InitializeDtmUiResponse)
                {
                    var initializeDtmUiResponse = (InitializeDtmUiResponse)dtmResponseMessage;
                    HandleInitializeDtmUiResponse(initializeDtmUiResponse);
                }
                else if (dtmResponseMessage is ErrorResponse)  
                {
                    var errorResponse = dtmResponseMessage as ErrorResponse;
                    LogError(errorResponse.ErrorDescription);
                }

            }
            catch (Exception ex)
            {
                LogException("ProcessMessages", ex);
            }
        }

        protected virtual void HandleInitializeDtmUiResponse(InitializeDtmUiResponse initializeDtmUiResponse)
        {
            // A null response leaves the header properties as they are; otherwise all three are
            // overwritten, including with null values.
            if (initializeDtmUiResponse != null)
            {
                DeviceName = initializeDtmUiResponse.DeviceName;
                DtmSpecificLine1 = initializeDtmUiResponse.DtmSpecificLine1;
                DtmSpecificLine2 = initializeDtmUiResponse.DtmSpecificLine2;
            }
        }
        #endregion

        #region Shutdown process

        /// <summary>
        /// Blocks until every request sent through SendRequestMessages has had its responses
        /// handled, then marks the close operation complete.
        /// </summary>
        public virtual void PerformCloseOperation(ManualDtmOperation operation, ProgressCallback progress)
        {
            WaitForPendingOperations();
            operation.SetCompleted();
         }

        #endregion

        #region ResourceTranslators

        /// <summary>
        /// The default translator is the one whose ResourceModule is the empty string. With
        /// duplicate modules the first one added wins, and null is returned when none matches.
        /// </summary>
        public IResourceTranslator GetDefaultTranslator()
        {
            return _resourceTranslators.FirstOrDefault(it => it.ResourceModule == string.Empty);
        }

        public IResourceTranslator GetTranslator(string resourceModule)
        {
            return _resourceTranslators.FirstOrDefault(it => it.ResourceModule == resourceModule);
        }

        /// <summary>
        /// Looks up the translator by the token's module. When none matches, the untranslated Token
        /// text is returned as it is.
        /// </summary>
        public string TranslateToken(ResourceToken token)
        {
            IResourceTranslator translator = _resourceTranslators.FirstOrDefault(it => it.ResourceModule == token.Module);

            if (translator != null)
            {
                return translator.TranslateString(token.Token);
            }

            return token.Token;
        }


        public string TranslateToken(ResourceToken token, CultureInfo culture)
        {
            IResourceTranslator translator = _resourceTranslators.FirstOrDefault(it => it.ResourceModule == token.Module);

            if (translator != null)
            {
                return translator.TranslateString(token.Token, culture);
            }

            return token.Token;
        }

        #endregion
 
        /// <summary>
        /// T builds a token tied to the default or named translator, which is null when none is
        /// registered for that module. C builds a token from a constant with no translator.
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

        #endregion

        /// <summary>
        /// The culture is copied into the translator once, at the time it is added, so a translator
        /// added before Initialize sets the culture receives null.
        /// </summary>
        protected void AddResourceTranslator(IResourceTranslator resourceTranslator)
        {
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

        /// <summary>
        /// The culture must be set before CreateResourceTranslators runs, because
        /// AddResourceTranslator copies it into each translator.
        /// </summary>
        private void InitializeResourceTranslator()
        {
            CurrentCulture = Thread.CurrentThread.CurrentUICulture;
            CreateResourceTranslators();
        }

        private void InitializeDtmUi()
        {
            InitializeDtmUiRequest initializeDtmUiRequest = new InitializeDtmUiRequest(InvokeId);

            SendRequestMessages(new FdtList<DtmRequestMessage>(initializeDtmUiRequest));
        }

        /// <summary>
        /// The request is counted as running before it is sent, so a close that waits in the
        /// meantime already sees it. The matching decrement happens in one of the
        /// SendMessagesCallback overloads. Responses are handled there rather than through the
        /// returned IAsyncResult.
        /// </summary>
        protected virtual IAsyncResult SendRequestMessages(FdtList<DtmRequestMessage> requests)
        {
            OperationStarted();

            return UserInterfaceFunctionComponent.DtmUiMessaging.BeginSendMessages(requests,
                                                                               progress: null,
                                                                               asyncCallback: SendMessagesCallback);
        }

        /// <summary>
        /// Runs when the send completes: it collects the responses and hands them to a new DTM
        /// operation on a new thread, where the other overload processes them. If collecting the
        /// responses or starting the operation throws, the count is released here so that a waiting
        /// close is not blocked.
        /// </summary>
        private void SendMessagesCallback(IAsyncResult asyncResult)
        {
            try
            {
                FdtList<DtmResponseMessage> responses = UserInterfaceFunctionComponent.DtmUiMessaging.EndSendMessages(asyncResult);

                var operation = new DtmOperation("HandleResponses", 
                                                 context => SendMessagesCallback(responses) );

                UserInterfaceFunctionComponent.DtmOperation.Start(operation, 
                    DtmOperationExecutionType.AsynchronousIndependent, 
                    DtmOperationThreadType.NewThread);
            }
            catch (Exception ex)
            {
                LogException("SendMessagesCallback", ex);
                OperationEnded();
            }
        }

        /// <summary>
        /// The finally block releases the count for this request whether or not a response throws,
        /// so WaitForPendingOperations can return.
        /// </summary>
        private void SendMessagesCallback(IEnumerable<DtmResponseMessage> responses)
        {
            try
            {
                foreach (var response in responses)
                {
                    ProcessMessages(response);
                }
            }
            catch (Exception ex)
            {
                LogException("SendMessagesCallback", ex);
            }
            finally
            {
                OperationEnded();
            }
        }

        protected virtual void SetModalResult(FunctionResult functionResult)
        {
            UserInterfaceFunctionComponent.Function.SetModalResult(functionResult);
        }

        protected virtual void SendCloseRequest()
        {
            UserInterfaceFunctionComponent.Function.SendCloseRequest();
        }

        /// <summary>
        /// Both log methods do nothing until a component with a logger is present, and they tag
        /// each entry with the concrete class name.
        /// </summary>
        protected virtual void LogError(string errorMessage)
        {
            if (UserInterfaceFunctionComponent != null && UserInterfaceFunctionComponent.Logger != null)
            {
                UserInterfaceFunctionComponent.Logger.LogError(GetType().Name, errorMessage);
            }
        }

        protected virtual void LogException(string classification, Exception exception)
        {
            if (UserInterfaceFunctionComponent != null && UserInterfaceFunctionComponent.Logger != null)
            {
                UserInterfaceFunctionComponent.Logger.LogError(GetType().Name, exception, exception.Message);
            }
        }

        #region PropertyNames

        /// <summary>
        /// Hides the base PropertyNames and lists the names used for the three header properties.
        /// </summary>
        public new static class PropertyNames
        {
            public const string DeviceName = "DeviceName";
            public const string DtmSpecificLine1 = "DtmSpecificLine1";
            public const string DtmSpecificLine2 = "DtmSpecificLine2";
        }
    
        #endregion
    }
}
