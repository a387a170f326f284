/*
 * Runs the observe user interface function. It reads raw data and offers one custom action, which
 * exports the chart data of the selected observe page, while the apply action is cleared. A
 * go-offline event among the DTM events makes it ask for the function to be closed, and the close
 * path sets IsClosing before the base close runs.
 */
using System.Linq;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Gui;
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.Common.Resources;

namespace Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi
{
    using Cynorix.Dtm.Ui;
    using SydaRio.DtmManager.ParameterExposure;

    /// <summary>
    /// ViewModel of the user interface function
    /// </summary>
    public class ObserveUiViewModel : UiFunctionViewModelBase
    {
        private const int ExportChartDataActionId = 28049;
        public bool IsClosing { get; set; }

        public ObserveUiViewModel() : base(OperationMode.Edit)
        {
        }
        protected override void CustomInitialize()
        {
            base.CustomInitialize();
            UserInterfaceFunctionComponent.Function.SetDataSource(Cynorix.Dtm.Ui.DataSource.RawData);
        }

        #region protected members

        public override void HandleCustomAction(int actionId)
        {
            // Other action ids are ignored; if the selected page is not an ObservePageViewModel,
            // the null-conditional call skips the export.
            if (actionId == ExportChartDataActionId)
            {
                (PageSelector.SelectedNode.PageViewModel as ObservePageViewModel)?.ExportChartData();
            }
        }
        protected override void InitializeStandardActions()
        {
            base.InitializeStandardActions();
            // Clears the apply state the base just set, as the parameter view models also do
            // outside edit mode.
            StandardActions.ApplyState = null;
        }

        protected override void InitializeCustomActions()
        {

            
            CustomActions.AddActionItem(ExportChartDataActionId, C(UserInterfaceLabels.ScreenText_ExportToFile), true,
                UserInterfaceLabels.ScreenText_ExportToFileDescription);
           


        }
        #endregion

        #region handle events

        protected override void HandleDtmSpecificEvent(Fdt.FdtList<DtmEventMessage> eventmessages)
        {
            base.HandleDtmSpecificEvent(eventmessages);
            // The base handling runs first; any go-offline message in the batch then triggers a
            // single close request.
            if (eventmessages.Any(message => message is DtmGoOfflineEventData))
            {
                _processingGoOfflineEvent = true;
                UserInterfaceFunctionComponent.Function.SendCloseRequest();
            }
        }

        public override void PerformCloseOperation(ManualDtmOperation operation, ProgressCallback progress)
        {
            // Set before the base close so that code reading IsClosing during that close sees
            // true.
            IsClosing = true;
            base.PerformCloseOperation(operation, progress);
        }
       
        #endregion
    }
    
}     
