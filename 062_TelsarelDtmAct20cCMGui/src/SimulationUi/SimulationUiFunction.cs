/*
 * Registers the simulation screen as a modal, online user-interface function and forwards its
 * lifecycle to a single SimulationUiViewModel. That view model is created with the function, so
 * the control built in CreateControl and the initialize, standard-action and close calls all share
 * it.
 */
using System;
using Fdt;
using Fdt.Deployment;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;
using Telsarel.Dtm.Act20cCM.Gui.Views;
using Telsarel.Dtm.Common.TapApm.TapGui;
using System.Threading.Tasks;


namespace Telsarel.Dtm.Act20cCM.Gui.SimulationUi
{
    [DtmUserInterfaceFunction(5)]
    [DtmUserInterfaceFunctionControl(UiControlType.Modal)]
    public class SimulationUiFunction : UserInterfaceFunctionBase
    {
        private readonly SimulationUiViewModel _viewModel = new SimulationUiViewModel();

        public override UiOperationMode OperationMode => UiOperationMode.Online;

        public override void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
        {
            //no special Deadlockhandling implemented nothing to do for us at all.
        }

        public override object CreateControl()
        {
            return new SimulationViewControl(_viewModel);
        }

        public override void InvokeStandardAction(StandardActionId action)
        {
            _viewModel.InvokeStandardAction(action);
        }

        protected override Task InitializeAsync(IProgress<ProgressInfo> progress)
        {
            // The view model stores this component. InvokeStandardAction relies on it, so standard
            // actions only work after initialization.
            return _viewModel.InitializeAsync(UserInterfaceFunctionComponent);
        }

        protected override Task CloseAsync(IProgress<ProgressInfo> progress)
        {
            return _viewModel.CloseAsync(progress);
        }
    }
}
