/*
 * Hosts the non-modal WPF simulation UI. It creates a SimulationUiViewModel up front, makes the
 * view once, binds the two after the control has loaded, and passes the UI function component to
 * the view model in Initialize. The online or offline mode follows the view model's operation
 * mode. The Apply, Close, Help and close-operation callbacks are all forwarded to the view model
 * unchanged.
 */
using Fdt;
using Fdt.Deployment;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Ui;
using SydaRio.DtmManager.Gui;

namespace Telsarel.Dtm.TorteVo.Gui.Simulation
{
    [DtmUserInterfaceFunction(5)]
    [DtmUserInterfaceFunctionControl(UiControlType.Wpf)]
    public class SimulationUiFunction : UiFunctionBase
    {
        private readonly SimulationUiViewModel _viewModel;
        private SimulationViewControl _uiControl;

        public SimulationUiFunction()
        {
            _viewModel = new SimulationUiViewModel();
        }
        protected override object CreateControl()
        {
            // The control is created once, and later calls return the same control, which
            // OnControlLoaded then binds.
            return _uiControl ?? (_uiControl = new SimulationViewControl());
        }

        protected override UiOperationMode GetOperationMode()
        {
            // For a view model in DirectMode this returns Online, and any other mode returns
            // Offline.
            return _viewModel.OperationMode == OperationMode.DirectMode ? UiOperationMode.Online : UiOperationMode.Offline;
        }

        protected override void OnControlLoaded()
        {
            var controlLoadedOperation = new DtmOperation("ControlLoaded",
                context =>
                {
                    _uiControl.Dispatcher.Invoke(() => _uiControl.DataContext = _viewModel);
                });

            // Binds the view model after the control has loaded; the operation runs on a
            // GUI-independent thread and the binding is done on the control's dispatcher.
            UserInterfaceFunctionComponent.DtmOperation.Start(controlLoadedOperation, Cynorix.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationExecutionType.Default, DtmOperationThreadType.Background);
        }

        protected override void Initialize(ManualDtmOperation operation, ProgressCallback progress)
        {
            _viewModel.Initialize(UserInterfaceFunctionComponent);

            // Completes the manual operation right after handing over the component.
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
            // This method does not complete the operation itself; the view model receives it
            // together with the progress callback.
            _viewModel.PerformCloseOperation(operation, progress);
        }
    }
}
