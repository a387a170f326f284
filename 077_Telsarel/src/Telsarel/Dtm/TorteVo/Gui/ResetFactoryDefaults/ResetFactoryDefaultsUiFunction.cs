/*
 * Sets up a modal WPF dialog that always runs online and resets the device to factory defaults.
 * The constructor builds the view model, CreateControl makes the view, OnControlLoaded binds the
 * view to the view model in a background operation, and Initialize hands the view model the UI
 * function component it needs to send requests and close the dialog.
 */
using Fdt;
using Fdt.Deployment;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Ui;
using SydaRio.DtmManager.Gui;
using Telsarel.Dtm.TorteVo.Shared.Definitions;

namespace Telsarel.Dtm.TorteVo.Gui.ResetFactoryDefaults
{
    [DtmUserInterfaceFunction(1)]
    [DtmUserInterfaceFunctionControl(UiControlType.Wpf, IsModal = true)]
    public class ResetFactoryDefaultsUiFunction : UiFunctionBase
    {
        private readonly ResetFactoryDefaultsUiViewModel _viewModel;
        private ResetFactoryDefaultsViewControl _uiControl;

        public ResetFactoryDefaultsUiFunction()
        {
            _viewModel = new ResetFactoryDefaultsUiViewModel(ParameterModel.CreateParameters());
        }

        protected override object CreateControl()
        {
            // The control is created once and reused, so the control bound in OnControlLoaded is
            // the same instance the framework shows.
            return _uiControl ?? (_uiControl = new ResetFactoryDefaultsViewControl());
        }

        protected override UiOperationMode GetOperationMode()
        {
            return UiOperationMode.Online;
        }

        protected override void OnControlLoaded()
        {
            var controlLoadedOperation = new DtmOperation("ControlLoaded",
                context =>
                {
                    // The operation runs on a background thread, so the WPF DataContext is set
                    // through the control's dispatcher.
                    _uiControl.Dispatcher.Invoke(() => { _uiControl.DataContext = _viewModel; });
                });
            UserInterfaceFunctionComponent.DtmOperation.Start(controlLoadedOperation,
                Cynorix.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationExecutionType.Default, DtmOperationThreadType.Background);
        }

        protected override void Initialize(ManualDtmOperation operation, ProgressCallback progress)
        {
            _viewModel.Initialize(UserInterfaceFunctionComponent);
            // Completes the manual operation straight away, since the view model only keeps the
            // component for later requests.
            operation.SetCompleted();
        }
    }
}
