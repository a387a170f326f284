using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media.Media3D;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;
using Telsarel.Core.Ui.Interfaces;
using Telsarel.Core.Ui.Views;

namespace Telsarel.Core.Ui.Functions
{
    /// <summary>
    /// Abstract class for all user interface functions (e.g. parameterization, monitoring), which provides all basic functionalities sufficient for implementation, and defines 
    /// all abstract methods which should be implemented by inheritor user interface functions
    /// </summary>
    /// <typeparam name="T">
    /// Class which inherits this abstract class. This should be a user interface function.
    /// </typeparam>
    public abstract class CoreUserInterfaceFunction<T> : IUserInterfaceFunction where T : IUserInterfaceFunction
    {
        /// <summary>
        /// Shared core logger object
        /// </summary>
        private static readonly ICoreLogger Logger = LogManager.GetLogger(typeof(CoreUserInterfaceFunction<T>).FullName);

        /// <summary>
        /// Determines wheather this UI Function should be functioning as a modal dialog or as a page
        /// </summary>
        private static readonly bool IsModal;

        /// <summary>
        /// Core view associated to this core user interface function
        /// </summary>
        private ICoreView _view;

        /// <summary>
        /// Core view model associated to this core user interface function
        /// </summary>
        private ICoreViewModel _viewModel;

        /// <summary>
        /// Dtm user interface function component
        /// </summary>
        private IUserInterfaceFunctionComponent _userInterfaceFunctionComponent;

        /// <summary>
        /// Dtm user interface function operation component
        /// </summary>
        private IDtmOperationController _dtmOperation;

        /// <summary>
        /// Manual reset event
        /// </summary>
        private readonly ManualResetEvent _mre;

        /// <summary>
        /// ApplyOk property
        /// </summary>
        private bool _isApplyOk;

        /// <summary>
        /// CloseOk property
        /// </summary>
        private bool _isCloseOk;

        /// <summary>
        /// Static constructor
        /// </summary>
        static CoreUserInterfaceFunction()
        {
            // Read once per closed generic type, so every instance for the same T shares it. T
            // must carry DtmUserInterfaceFunctionControlAttribute, otherwise the type initializer
            // throws and the class cannot be used.
            IsModal = typeof(T).GetCustomAttribute<DtmUserInterfaceFunctionControlAttribute>().IsModal;
        }

        /// <summary>
        /// Constructs an instance of <see cref="CoreUserInterfaceFunction{T}"/> class
        /// </summary>
        protected CoreUserInterfaceFunction()
        {
            // Created signalled, so a Close that is not preceded by an Apply does not block in
            // WaitOne.
            _mre = new ManualResetEvent(true);
        }

        /// <summary>
        /// Begins the initialization operation of the user interface function.
        /// </summary>
        public IAsyncResult BeginInitialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent, ProgressCallback progress,
            AsyncCallback callback, object asyncState)
        {
            // Stored before anything else because ControlLoaded, BeginClose and the action methods
            // all go through this component, so BeginInitialize must run first.
            _userInterfaceFunctionComponent = userInterfaceFunctionComponent;
            _dtmOperation = _userInterfaceFunctionComponent.DtmOperation;
            return _userInterfaceFunctionComponent.DtmOperation.Execute((context, token) => { OnInitialize(userInterfaceFunctionComponent, progress); }, callback, asyncState,
                DtmOperationExecutionType.Synchronous, DtmOperationThreadType.Any, "BeginInitialize", "BeginInitialize");
        }

        /// <summary>
        /// Ends the initialization operation of the user interface function.
        /// </summary>
        public void EndInitialize(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        /// Retrieve a new instance of the user interface to be shown by the DTM. With each call to retrievedControl a new control instance is expected. 
        /// </summary>
        /// <returns>User Interface of type System.Windows.Forms.Control or System.Windows.Controls.UserControl</returns>
        public object CreateControl()
        {
            // The view is kept because ControlLoaded reads its view model later. Each call
            // replaces it, so only the most recently created control is wired up.
            _view = GetView();
            return GetContainerView(_view);
        }

        /// <summary>
        /// Notification that the hosting control has been loaded
        /// </summary>
        public void ControlLoaded()
        {
            _userInterfaceFunctionComponent.DtmOperation.Execute((context, token) =>
            {
                // The view model comes from the view, so CreateControl must have run before the
                // host reports the control as loaded.
                _viewModel = _view.ViewModel;
                _viewModel.IsModal = IsModal;
                _userInterfaceFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured += _viewModel.DtmSpecificEventOccured;
                _viewModel.OnInitialize(_userInterfaceFunctionComponent);
            }, null, null, DtmOperationExecutionType.Synchronous, DtmOperationThreadType.Any, "ControlLoaded", "ControlLoaded").
                ContinueWith((operation, previousOperation) =>
                {
                    // Set only after the view model has been initialised, and on the UI thread
                    // because it touches a WPF element.
                    _view.View.DataContext = _viewModel;
                }, DtmOperationThreadType.UserInterfaceThread);
        }

        /// <summary>
        /// Begins the close operation of the user interface function.
        /// </summary>
        public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            Logger.Info("BeginClose start", "BeginClose");
            // The view model is told it is closing before the wait, so that the wait covers any
            // work it queues in response.
            _viewModel.IsClosing = true;
            _viewModel.OnCloseInvoke(false);
            // Blocks the caller until every queued DTM operation has finished. WaitAll itself runs
            // on a pool thread.
            Task.Run(() => { _userInterfaceFunctionComponent.DtmOperation.WaitAll(); }).Wait();
            Logger.Info("BeginClose continue", "BeginClose");
            return _dtmOperation.Execute((context, token) =>
            {
                // Undoes the subscription made in ControlLoaded, once pending operations have
                // drained.
                _userInterfaceFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured -= _viewModel.DtmSpecificEventOccured;
            }, callback, asyncState, DtmOperationExecutionType.Synchronous, DtmOperationThreadType.Any,
                "BeginClose", "BeginClose");
        }

        /// <summary>
        /// Ends the close operation of the user interface function.
        /// </summary>
        public void EndClose(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
            Logger.Info("EndClose end", "EndClose");
        }

        /// <summary>
        /// Invoke standard action: Apply/Close/Help
        /// </summary>
        /// <param name="action">action to be invoked</param>
        public void InvokeStandardAction(StandardActionId action)
        {
            // Set before any operation is queued, so a false result from an Apply that completed
            // before this call never stops a Close. Only an Apply still running when Close waits
            // can do that.
            _isApplyOk = true;
            switch (action)
            {
                case StandardActionId.Apply:
                    _userInterfaceFunctionComponent.DtmOperation.Execute((c, t) =>
                    {
                        // Kept non-signalled while OnApplyInvoke runs, so a Close queued meanwhile
                        // waits for the apply result.
                        _mre.Reset();
                        _isApplyOk = _viewModel.OnApplyInvoke();
                        _mre.Set();
                    }, null, null, DtmOperationExecutionType.Synchronous, DtmOperationThreadType.Any, "InvokeStandardAction", "InvokeStandardAction");
                    break;
                case StandardActionId.Close:
                    _userInterfaceFunctionComponent.DtmOperation.Execute((c, t) =>
                    {
                        _mre.WaitOne();
                        // Short-circuits, so OnCloseInvoke(true) is not called when the apply
                        // result is false.
                        _isCloseOk = _isApplyOk && _viewModel.OnCloseInvoke(true);
                    }, null, null, DtmOperationExecutionType.Synchronous, DtmOperationThreadType.Any, "InvokeStandardAction", "InvokeStandardAction").ContinueWith((c, t) =>
                    {
                        // The close request is sent on the UI thread, and only when both apply and
                        // the view model accepted the close.
                        if (_isCloseOk)
                        {
                            _userInterfaceFunctionComponent.Function.SendCloseRequest();
                        }
                    }, DtmOperationThreadType.UserInterfaceThread);
                    break;
                case StandardActionId.Help:
                    // Each Help invocation flips the flag, so two presses in a row toggle help off
                    // again.
                    _viewModel.IsHelpInvoked = !_viewModel.IsHelpInvoked;
                    _viewModel.OnHelpInvoke();
                    break;
            }
        }

        /// <summary>
        /// Invoke custom action, custom action id 10 switches the view model into edit mode
        /// </summary>
        /// <param name="actionId">action to be invoked</param>
        public void InvokeCustomAction(int actionId)
        {
            // The flag is set on the calling thread before the operation is queued, so it is
            // already true when the view model handles the action.
            if (actionId == Constant.CustomActionEdit)
            {
                _viewModel.IsEditInvoked = true;
            }
            _userInterfaceFunctionComponent.DtmOperation.Execute((context, token) =>
            {
                _viewModel.OnCustomActionInvoke(actionId);
            }, null, null, DtmOperationExecutionType.Synchronous, DtmOperationThreadType.Any, "InvokeCustomAction",
                "InvokeCustomAction");
        }

        /// <summary>
        /// Notification about a possible deadlock with diagnostic information
        /// </summary>
        /// <param name="diagnosticInformation">diagnostic information with the execution history</param>
        public void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
        {
            // Parallel and sequential operations of each history entry are logged as separate
            // warnings, and empty lists are skipped.
            diagnosticInformation.ExecutionHistory.ForEach(h =>
            {
                if (h.DtmOperations.ParallelDtmOperations.Any())
                {
                    Logger.Warning($"Deadlock detected, list of parallel operation: {string.Join(",", h.DtmOperations.ParallelDtmOperations)}", "PossibleDeadlockDetected");
                }
                if (h.DtmOperations.SequentialDtmOperations.Any())
                {
                    Logger.Warning($"Deadlock detected, list of sequential operation: {string.Join(",", h.DtmOperations.SequentialDtmOperations)}", "PossibleDeadlockDetected");
                }
            });
            // Breaks only under an attached debugger, so in normal runs the detection is only
            // logged.
            if (System.Diagnostics.Debugger.IsAttached)
            {
                System.Diagnostics.Debugger.Break();
            }
        }

        /// <summary>
        /// Protected abstract method for creating the view associated to the user interface function
        /// </summary>
        /// <returns>
        /// Core view associated to the user interface function
        /// </returns>
        protected abstract ICoreView GetView();

        /// <summary>
        /// Logical name of the selected menu item in the DTM UI list of actions
        /// </summary>
        public string DtmSystemGuiLabel { get; set; }

        /// <summary>
        /// Protected virtual method for initializing the user interface function
        /// </summary>
        /// <param name="userInterfaceFunctionComponent">user interface function component </param>
        /// <param name="progressCallback">progress callback object</param>
        protected virtual void OnInitialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent,
            ProgressCallback progressCallback)
        {
        }

        /// <summary>
        /// Get-only with an initializer, so it is always None.
        /// </summary>
        public UiOperationMode OperationMode { get; } = UiOperationMode.None;

        /// <summary>
        /// Private method for creating UI container, depending on whether the function is defined as modal or page.
        /// <c>True</c> for modal field will show the view as dialog box, otherwise it will be shown as navigable page
        /// </summary>
        /// <param name="contentView">core view shown inside the container</param>
        /// <returns>container view holding the content view</returns>
        protected virtual System.Windows.Controls.UserControl GetContainerView(ICoreView contentView)
        {
            // The modal container also receives this function and the component, while the page
            // container gets only the view.
            return !IsModal ? new ContainerPageView(contentView) : new ContainerModalView(contentView, this, _userInterfaceFunctionComponent);
        }
    }
}
