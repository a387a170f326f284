/*
 * Hosts the device's calibration dialog as a modal window that always runs in online mode. The
 * constructor builds the view model once from freshly created parameters. The view control is
 * created on first request and reused after that. The view model becomes the control's data
 * context only after the control has loaded. Initialize and Close pass the framework's component
 * or close operation to the view model and then mark the operation as completed.
 */
using Fdt;
using Fdt.Deployment;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Ui;
using SydaRio.DtmManager.Gui;
using Telsarel.Dtm.TorteVo.Shared.Definitions;


namespace Telsarel.Dtm.TorteVo.Gui.Calibration
{

    /// <summary>
    /// Calibration UiFunction for the TorteVo device
    /// </summary>
    [DtmUserInterfaceFunction(12)]
    [DtmUserInterfaceFunctionControl(UiControlType.MdiDialogWindow, IsModal = true)]
    public class CalibrationUiFunction : UiFunctionBase
    {
        /// <summary>
        /// Created in the constructor and kept for the object's lifetime, so the same instance is
        /// bound to the control and used by Initialize and Close.
        /// </summary>
        private readonly CalibrationUiViewModel _viewModel;

       /// <summary>
       /// Stays null until CreateControl runs. OnControlLoaded relies on it already being set.
       /// </summary>
       private CalibrationViewControl _uiControl;

        public CalibrationUiFunction()
        {
           _viewModel = new CalibrationUiViewModel(ParameterModel.CreateParameters());
        }

        protected override object CreateControl()
        {
            // The first call creates the control, and every later call returns that same instance,
            // so the data context binding is never lost to a second control.
            return _uiControl ?? (_uiControl = new CalibrationViewControl());
        }

        protected override UiOperationMode GetOperationMode()
        {
            return UiOperationMode.Online;
        }

        protected override void OnControlLoaded()
        {
            // Binding happens inside a DtmOperation started on the current thread, rather than
            // being assigned directly.
            var operation = new DtmOperation(@"ControlLoaded", ctx =>
            {
                _uiControl.DataContext = _viewModel;
            });
            UserInterfaceFunctionComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Manual, DtmOperationThreadType.Current);
        }

        /// <param name="operation"></param>
        /// <param name="progress"></param>
        protected override void Initialize(ManualDtmOperation operation, ProgressCallback progress)
        {
            // The view model receives the component before the operation is reported complete.
            _viewModel.Initialize(UserInterfaceFunctionComponent);
            operation.SetCompleted();
        }

        /// <param name="operation"></param>
        /// <param name="progress"></param>
        protected override void Close(ManualDtmOperation operation, ProgressCallback progress)
        {
            // SetCompleted comes after the close work returns, so completion is signalled only
            // once the view model has handled the operation.
            _viewModel.PerformCloseOperation(operation, progress);
            operation.SetCompleted();
        }
    }
}
