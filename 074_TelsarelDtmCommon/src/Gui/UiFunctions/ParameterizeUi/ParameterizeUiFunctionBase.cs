namespace Telsarel.Dtm.Common.Gui.UiFunctions.ParameterizeUi
{
    using System;
    using System.Windows;
    using Fdt;
    using Cynorix.Dtm;
    using Cynorix.Dtm.Ui;
    using SydaRio.DtmManager.Gui;
    using Cynorix.Dtm.CommonComponent.Contract;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;

    /// <summary>
    /// This class is the entry point for the new Gui ParameterizationUi function
    /// </summary>
    public abstract class ParameterizeUiFunctionBase : UiFunctionBase, IUserInterfaceFunction
    {
        #region Members
        /// <summary>
        /// Used for creation of the user control after 
        /// all needed icons where registered by the Gui.
        /// </summary>
        private readonly Func<FrameworkElement> _viewCreator;

        /// <summary>
        /// the parameterization function view model
        /// </summary>
        protected readonly IUiFunctionViewModel _viewModel;

        /// <summary>
        /// The frame work element user control 
        /// </summary>
        private FrameworkElement _uiControl;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterizeUiFunctionBase" /> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <param name="viewCreator">The view creator.</param>
        protected ParameterizeUiFunctionBase(IUiFunctionViewModel viewModel, Func<FrameworkElement> viewCreator)
        {
            _viewModel = viewModel;
            _viewCreator = viewCreator;
        }

        #endregion

        #region IUserInterfaceFunction

        /// <summary>
        /// Is called from the DTM framework to notify the DTM about a possible deadlock.
        /// </summary>
        /// <param name="diagnosticInformation">The diagnostic information.</param>
        void IUserInterfaceFunction.PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
        {
            HandlePossibleDeadlock(diagnosticInformation);
        }
        #endregion

        /// <summary>
        /// Hook to handle potential deadlock.
        /// Override to customize the deadlock handling.
        /// </summary>
        /// <param name="diagnosticInformation">The information sent by the DTM core which is helpful for debugging.</param>
        protected virtual void HandlePossibleDeadlock(DtmDiagnosticInformation diagnosticInformation)
        {
            // by default, the implementation does nothing.
        }

        #region Overrides of UiFunctionBase

        /// <summary>
        /// Creates the user control.
        /// </summary>
        /// <returns>The user control.</returns>
        protected override object CreateControl()
        {
            // The view is created once and reused on later calls.
            return _uiControl ?? (_uiControl = _viewCreator.Invoke());   
        }

        /// <summary>
        /// Gets the operation mode.
        /// </summary>
        /// <returns>The operation mode.</returns>
        protected override UiOperationMode GetOperationMode()
        {
            // Only Connection maps to its own UI mode; every other operation mode is shown as
            // parameterization.
            if (_viewModel.OperationMode == OperationMode.Connection)
            {
                return UiOperationMode.Connection;
            }

            return UiOperationMode.Parameterization;
        }

        /// <summary>
        /// DTM specific overwritable method which will be called after the <see cref="UiComponentBase.Control"/> has been loaded.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Not sure how dtmOperation should be disposed.")]
        protected override void OnControlLoaded()
        {         
            UserInterfaceFunctionComponent.DtmOperation.Start(
                new DtmOperation(
                    "ControlLoaded",
                    context =>
                    {
                        // The data context is set on the UI thread after loading, so bindings
                        // attach once the control exists.
                        _uiControl.DataContext = _viewModel;          
                    }),
                DtmOperationExecutionType.Asynchronous,
                DtmOperationThreadType.UI);
        }

        /// <summary>
        /// Performs the initialization of the user function.
        /// </summary>
        /// <param name="operation">The operation.</param>
        /// <param name="progress">The progress.</param>
        protected override void Initialize(ManualDtmOperation operation, ProgressCallback progress)
        {
            // The view model is initialized before the base so it is ready when base
            // initialization runs.
            _viewModel.Initialize(UserInterfaceFunctionComponent);
            base.Initialize(operation, progress);
        }

        /// <summary>
        /// Handles the apply action.
        /// </summary>
        protected override void HandleApply()
        {          
            _viewModel.HandleApply();   
        }

        /// <summary>
        /// Handles the close action.
        /// </summary>
        protected override void HandleClose()
        {
            _viewModel.HandleClose();
        }

        /// <summary>
        /// Handles the help action.
        /// </summary>
        protected override void HandleHelp()
        {
            _viewModel.HandleHelp();
        }

        /// <summary>
        /// Performs the close operation.
        /// </summary>
        /// <param name="operation">The operation.</param>
        /// <param name="progress">The progress.</param>
        protected override void Close(ManualDtmOperation operation, ProgressCallback progress)
        {
            _viewModel.PerformCloseOperation(operation, progress);
        }

        /// <summary>
        /// Handles the custom action.
        /// </summary>
        /// <param name="actionId">The action identifier.</param>
        protected override void HandleCustomAction(int actionId)
        {
           _viewModel.HandleCustomAction(actionId);
        }

        #endregion
    }
}
