/*
 * Hosts the sorting page as a WPF user interface function and passes its lifecycle to one
 * SortingUiViewModel created in the constructor. Initialize hands the component to the view model,
 * CreateControl supplies the view, and OnControlLoaded binds the two. Apply, close, help, custom
 * actions and the close operation are delegated to the view model.
 */
using System.Windows;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Ui;
using SydaRio.DtmManager.Gui;

namespace Telsarel.CBX200.Dtm.Gui.Sorting
{
    [DtmUserInterfaceFunctionAttribute(9)]
    [DtmUserInterfaceFunctionControlAttribute(Fdt.Deployment.UiControlType.Wpf)]
    public class SortingUiFunction : UiFunctionBase
    {
        #region __Private Fields__

        private readonly SortingUiViewModel _viewModel;
        private SortingViewControl _uiControl;

        #endregion __Private Fields__




        #region __C'tor/D'tor__

        public SortingUiFunction()
            : base()
        {
            _viewModel = new SortingUiViewModel();
        }

        #endregion __C'tor/D'tor__




        #region __Methods__

        protected override object CreateControl()
        {
            // Creates the control once and returns the same instance on later calls.
            if (_uiControl == null)
            {
                _uiControl = new SortingViewControl();
            }
            return _uiControl;
        }

        protected override UiOperationMode GetOperationMode()
        {
            // Only Expert maps to the expert UI mode; every other mode yields Basic.
            return (this._viewModel.OperationMode == OperationMode.Expert) ? UiOperationMode.Expert : UiOperationMode.Basic;
        }

        protected override void OnControlLoaded()
        {
            // Runs asynchronously on the DtmOperationsFacade thread type, so the DataContext may
            // be set after this method returns; _uiControl must already exist from CreateControl.
            var operation = new DtmOperation("ControlLoaded", (context) =>
            {
                _uiControl.DataContext = _viewModel;
            });

            UserInterfaceFunctionComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Asynchronous, DtmOperationThreadType.DtmOperationsFacade);
        }

        protected override void Initialize(ManualDtmOperation operation, Fdt.ProgressCallback progress)
        {
            _viewModel.Initialize(UserInterfaceFunctionComponent);
            // Completes the operation as soon as the view model has been initialized.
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

        protected override void HandleCustomAction(int actionId)
        {
            _viewModel.HandleCustomAction(actionId);
        }

        protected override void Close(ManualDtmOperation operation, Fdt.ProgressCallback progress)
        {
            // Passes the operation and progress callback to the view model; this method does not
            // call SetCompleted itself.
            _viewModel.PerformCloseOperation(operation, progress);
        }

        #endregion __Methods__
    }
}
