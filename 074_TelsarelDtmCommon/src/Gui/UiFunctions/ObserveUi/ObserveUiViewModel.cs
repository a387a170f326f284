/*
 * Observe UI view model fixed to IODD mode and reading from the target device. It removes the
 * apply state from the standard actions and adds an export custom action; choosing that action
 * runs ExportChartData on the selected page.
 */
using SydaRio.DtmManager;
using SydaRio.DtmManager.Gui;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Common.Resources;

namespace Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi
{
    public class ObserveUiViewModel : UiFunctionViewModelBase
    {
        private const int ExportChartDataActionId = 28049;

        public ObserveUiViewModel()
            : base(OperationMode.IODD, DataSource.TargetDevice)
        {
        }

        public override void HandleCustomAction(int actionId)
        {
            // Other action ids are ignored; the selected page must be an ObservePageViewModel, or
            // the cast throws.
            if (actionId == ExportChartDataActionId)
            {
                ((ObservePageViewModel)PageSelector.SelectedNode.PageViewModel).ExportChartData();
            }
        }

        protected override void InitializeStandardActions()
        {
            base.InitializeStandardActions();
            StandardActions.ApplyState = null;
        }

        protected override void InitializeCustomActions()
        {
            CustomActions.AddActionItem(ExportChartDataActionId, C(UserInterfaceLabels.ScreenText_ExportToFile), true, UserInterfaceLabels.ScreenText_ExportToFileDescription);
        }
    }
}
