/*
 * Configures the simulation UI function's view model, which works in direct mode against the
 * device and shows a single preselected simulation page. On initialization it sets the function's
 * data source to the device. It closes the UI when a go-offline event arrives while it is shown,
 * and it clears the Apply action's state.
 */
using System.Linq;
using Fdt;
using Cynorix.Dtm;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Gui;
using SydaRio.DtmManager.Gui.ViewModel;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Common.Gui.UiFunctions;

namespace Telsarel.Dtm.TorteVo.Gui.Simulation
{
    public class SimulationUiViewModel : UiFunctionViewModelBase
    {
        public SimulationUiViewModel() : base(OperationMode.DirectMode, DataSource.Device)
        {
        }
        protected override void CreatePageViewModels()
        {
            // This is the only page, and it is selected so it shows without any user choice.
            PageSelector.Nodes.Add(new PageSelectorItemViewModel(C("SimulationUi"), typeof(SimulationPage), new SimulationPageViewModel(DataSource.Device) { }) { IsSelected = true });
        }

        protected override void CustomInitialize()
        {
            base.CustomInitialize();

            UserInterfaceFunctionComponent.Function.SetDataSource(Cynorix.Dtm.Ui.DataSource.Device);
        }
        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventmessages)
        {
            base.HandleDtmSpecificEvent(eventmessages);

            if (eventmessages.Any(message => message is DtmGoOfflineEventData))
            {
                // Receive a GO-OFFLINE send request while UI is displayed.
                ProcessingGoOfflineEvent = true;
                // One close request is sent for the batch, however many go-offline events it
                // holds.
                UserInterfaceFunctionComponent.Function.SendCloseRequest();
            }
        }

        protected override void InitializeStandardActions()
        {
            base.InitializeStandardActions();

            // Set after the base setup, so it overrides whatever ApplyState the base assigned.
            StandardActions.ApplyState = null;
        }
    }
}
