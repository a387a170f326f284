/*
 * Connects the UI function framework to the DtmUiViewModel passed in at construction. It creates
 * the view control once and binds the view model as its data context when the control loads. It
 * forwards apply, close, help and custom actions, and also initialisation and closing, to the view
 * model. Initialize hands the view model the UserInterfaceFunctionComponent and then completes the
 * operation at once.
 */
using Fdt;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Ui;
using SydaRio.DtmManager;
using SydaRio.DtmManager.Gui;
using SydaRio.DtmManager.Gui.ViewModel;

namespace Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi
{
    public class ObserveUiFunction : UiFunctionBase
    {
        private ObserveUiViewControl _uiControl;
        private readonly DtmUiViewModel _viewModel;


        public ObserveUiFunction(DtmUiViewModel observeUiViewModel)
        {
            _viewModel = observeUiViewModel;
        }

        protected override object CreateControl()
        {
            // Created on the first call and reused on later calls, so the data context is set on
            // the same control instance.
            return _uiControl ?? (_uiControl = new ObserveUiViewControl());
        }

        protected override UiOperationMode GetOperationMode()
        {
            // IODD mode maps to passive operation, and every other mode maps to active.
            return _viewModel.OperationMode == OperationMode.IODD
                ? UiOperationMode.Passive
                : UiOperationMode.Active;
        }
    
        protected override void OnControlLoaded()
        {
            // Runs blocking on the DTM GUI thread, so the binding is in place when OnControlLoaded
            // returns.
            var dtmInvokeOperation = new DtmOperation("ControlLoaded",
                delegate(DtmOperationContext context)
                {
                    _uiControl.DataContext = _viewModel;
                });

            UserInterfaceFunctionComponent.DtmOperation.Start(dtmInvokeOperation,
                DtmOperationExecutionType.Blocking, DtmOperationThreadType.DtmGui);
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

        protected override void Initialize(ManualDtmOperation operation, ProgressCallback progress)
        {
            _viewModel.Initialize(UserInterfaceFunctionComponent);
            operation.SetCompleted();
        }

        protected override void Close(ManualDtmOperation operation, ProgressCallback progress)
        {
            // The operation is passed on, so the view model decides when closing completes.
            _viewModel.PerformCloseOperation(operation, progress);
        }

        protected override void HandleCustomAction(int actionId)
        {
            _viewModel.HandleCustomAction(actionId);
        }
    }
}
