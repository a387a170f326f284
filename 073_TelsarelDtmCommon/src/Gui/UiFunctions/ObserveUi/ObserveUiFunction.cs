/*
 * Connects the frame's UI-function lifecycle to a DtmUiViewModel. The view control is created once
 * and reused, and the view model becomes its data context when the control loads. Initialize,
 * apply, close, help and custom actions are forwarded to the view model. The reported operation
 * mode depends on whether the view model runs in View mode.
 */
using Cynorix.Dtm.Ui;
using SydaRio.DtmManager.Gui.ViewModel;

namespace Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi
{
    using Fdt;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Cynorix.Dtm.Ui;										  
    using SydaRio.DtmManager.DtmUiMessages;
    using SydaRio.DtmManager.Gui;
    /// <summary>
    /// User Interface Function, that represents the function or tab in the DTMs User Interface
    /// </summary>
    public class ObserveUiFunction : UiFunctionBase
    {
        #region private members

        private readonly DtmUiViewModel _viewModel;
        private ObserveUiViewControl _uiControl;

        #endregion

        #region constructor

        /// <summary>
        /// Constructor, set the ViewModel.
        /// </summary>
        /// <param name="observeUiViewModel"> View model of the user interface. </param>
        public ObserveUiFunction(DtmUiViewModel observeUiViewModel)
        {
            _viewModel = observeUiViewModel;
        }

        #endregion

        #region abstract members

        protected override object CreateControl()
        {
            // The control is created on the first call, and the same instance is returned
            // afterwards.
            return _uiControl ?? (_uiControl = new ObserveUiViewControl());
        }

        protected override UiOperationMode GetOperationMode()
        {
            // Any operation mode other than View maps to Setup, not just a single edit mode.
            if (_viewModel.OperationMode != OperationMode.View)
            {
                return UiOperationMode.Setup; // mode for parameter dialog and device setup dialog
            }
            return UiOperationMode.Observe; // mode for device observe dialog
        }

        #endregion

        #region virtual members

        protected override void OnControlLoaded()
        {
            DtmOperation operation = new DtmOperation("ControlLoaded",
                context =>
                {
                    _uiControl.DataContext = _viewModel;
                });
            // The binding runs on the UI thread, which setting DataContext on a WPF control
            // requires.
            UserInterfaceFunctionComponent.DtmOperation.Start(operation, DtmOperationExecutionType.InParallelWaitForCompletion, DtmOperationThreadType.UiThread);
        }

        protected override void Initialize(ManualDtmOperation operation, ProgressCallback progress)
        {
            _viewModel.Initialize(UserInterfaceFunctionComponent);
            // The manual operation is completed right after the view model's Initialize returns,
            // so initialization finishes synchronously.
            operation.SetCompleted();
        }

        protected override void HandleApply()
        {
            _viewModel.HandleApply();
        }


        protected override void HandleClose()
        {
            _viewModel.HandleClose();
        }

        protected override void HandleHelp()
        {
            _viewModel.HandleHelp();
        }

        protected override void Close(ManualDtmOperation operation, ProgressCallback progress)
        {
            // Unlike Initialize, completing the operation is left to the view model, which
            // receives it together with the progress callback.
            _viewModel.PerformCloseOperation(operation, progress);
        }

        protected override void HandleCustomAction(int actionId)
        {
            _viewModel.HandleCustomAction(actionId);
        }

        #endregion
    }
}
