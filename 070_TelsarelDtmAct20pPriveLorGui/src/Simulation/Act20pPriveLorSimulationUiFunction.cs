/*
 * Registers the WPF simulation user-interface function and connects it to its view model. The
 * constructor enables URI support and loads the required assemblies before creating the view
 * model. The control is built the first time it is requested. When the control loads, the view
 * model is set as its DataContext on the UI thread. Initialize, apply, close and help calls are
 * all handed to the view model.
 */
using System.Windows.Controls;
using Fdt;
using Fdt.Deployment;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Ui;
using SydaRio.DtmManager.Gui;
using Telsarel.Dtm.Act20pPriveLor.Shared.Definitions;


namespace Telsarel.Dtm.Act20pPriveLor.Gui.Simulation
{
    [DtmUserInterfaceFunction(StandardFunctions.Simulation)]
    [DtmUserInterfaceFunctionControl(UiControlType.WPF)]
    public class Act20pPriveLorSimulationUiFunction : UiFunctionBase
    {
        #region Constructors 
        public Act20pPriveLorSimulationUiFunction()
        {
            // Runs before the view model exists, so the needed assemblies and URI support are in
            // place before any view or view model is built.
            Definitions.EnableUriSupportAndLoadRequiredAssemblies();
            _viewModel = new Act20pPriveLorSimulationUiViewModel();
        }
        #endregion

        #region Overrides
        protected override object CreateControl()
        {
            // Built on the first call and reused on later ones, so every caller gets the same
            // control instance.
            return _uiControl ?? (_uiControl = new Act20pPriveLorSimulationViewControl());
        }
        protected override UiOperationMode GetOperationMode()
        {
            // DirectMode maps to Offline and every other mode to Online. The view model is
            // constructed with OperationMode.Offline, so unless that changes, this returns Online.
            return (_viewModel.OperationMode == OperationMode.DirectMode) ? UiOperationMode.Offline : UiOperationMode.Online;
        }
        protected override void OnControlLoaded()
        {
            // Setting the DataContext touches a WPF element, so the operation is started with
            // DtmOperationThreadType.UiThread.
            var operation = new DtmOperation("ControlLoaded", c =>
            {
                _uiControl.DataContext = _viewModel;
            });
            UserInterfaceFunctionComponent.DtmOperation.Start(operation,
                Cynorix.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationExecutionType.Default,
                DtmOperationThreadType.UiThread);
        }
        protected override void Initialize(ManualDtmOperation operation, ProgressCallback progress)
        {
            _viewModel.Initialize(UserInterfaceFunctionComponent);
            // The view model's Initialize is called synchronously, and the manual operation is
            // marked complete only after it returns.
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
            // Completing the close operation is left to the view model, which receives the
            // operation and its progress callback.
            _viewModel.PerformCloseOperation(operation, progress);
        }
        #endregion

        #region Fields
        private readonly Act20pPriveLorSimulationUiViewModel _viewModel;
        private Act20pPriveLorSimulationViewControl _uiControl;
        #endregion
    }
}
