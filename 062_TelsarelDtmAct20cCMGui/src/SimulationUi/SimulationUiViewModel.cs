/*
 * Coordinates the simulation dialog. InitializeAsync creates the identification area and page view
 * model, offers Close as the sole standard action, asks the business logic for the initial
 * simulation data and lock result, then subscribes to DTM events. Incoming events update the page,
 * the lock flag, the connection flag and identification data, or close the dialog when
 * communication stops. CloseAsync stops page updates, offers to deactivate an active simulation
 * and unsubscribes. ConnectionIsDisturbed and LockFailed feed both the view and the close-time
 * decision.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Act20cCM.Shared.Messages;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.Gui.Controls;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
using Telsarel.Dtm.Common.TapApm.TapGui;
using Telsarel.Dtm.Common;
using Telsarel.Dtm.Act20cCM.Shared.Resources;
using ParameterDataSource = SydaRio.DtmManager.ParameterExposure.DataSource;

namespace Telsarel.Dtm.Act20cCM.Gui.SimulationUi
{
    public class SimulationUiViewModel : ViewModelElement
    {
        private IdentificationAreaVm _identificationAreaVm;
        private IUserInterfaceFunctionComponentAsync _component;

        public IIdentificationAreaVm IdentificationAreaVm
        {
            get { return _identificationAreaVm; }
        }

        public bool ConnectionIsDisturbed { get; private set; }
        public bool LockFailed { get; private set; }
        public SimulationPageViewModel SimulationPageViewModel { get; private set; }

        /// <summary>
        /// True when any of the three simulations is on. SimulationPageViewModel is null until
        /// InitializeAsync has run, so reading this earlier throws NullReferenceException.
        /// </summary>
        public bool IsSimulationActive
        {
            get
            {
                return SimulationPageViewModel.IsAnalogInputSimulationActive || SimulationPageViewModel.IsAnalogOutputSimulationActive || SimulationPageViewModel.IsRelaySimulationActive;
            }
        }

        public async Task InitializeAsync(IUserInterfaceFunctionComponentAsync component)
        {
            _component = component;

            // Created with the offline parameter source, then refreshed through UpdateData when
            // events bring identification data.
            _identificationAreaVm = CmGuiFactory.CreateIdentificationAreaViewModel(component, ParameterDataSource.Offline);
            _identificationAreaVm.ShowIdentificationArea = component.Function.ShowIdentificationArea;

            SimulationPageViewModel = new SimulationPageViewModel(component);
            
            _component.Function.SetStandardActions(new FdtList<StandardActionItem>(
                    new StandardActionItem(true, StandardActionId.Close)
            ));

            try
            {
                // ConfigureAwait(false) lets the rest of this method continue on a thread-pool
                // thread instead of the caller's context. That includes the page Update, the event
                // subscription and the SetDataSource calls.
                var response = await
                    _component.DtmUiMessaging.SendMessageAsync(
                        new SimulationInitRequest(_component.Function.InvokeId), null, CancellationToken.None).ConfigureAwait(false);

                // A response of another type throws InvalidCastException here. That and any
                // communication failure land in the catch, which marks the connection disturbed
                // and skips Update, leaving the page at its default values.
                var simulationInitResponse = (SimulationInitResponse) response;

                SimulationPageViewModel.Update(simulationInitResponse.SimulationData);

                // This class only ever sets LockFailed to true and never resets it to false.
                if (simulationInitResponse.LockingFailed)
                {
                    LockFailed = true;
                    InvokePropertyChanged(nameof(LockFailed));
                }
            }
            catch (Exception)
            {
                // Communication errors...
                UpdateConnectionState(true); 
            }
               
                       
            // Subscribing happens whether or not the initial request succeeded, so later
            // connection events can still clear the disturbed state.
            _component.DtmUiMessaging.DtmSpecificEventOccured += HandleDtmSpecificEvent;

            _component.Function.SetDataSource(DataSource.Offline);
            _component.Function.SetParametersSummaryState(ParametersSummaryState.Unavailable);
        }

        /// <summary>
        /// Raises ConnectionIsDisturbed only on a real change, so repeated equal states cause no
        /// view refresh.
        /// </summary>
        private void UpdateConnectionState(bool isConnectionDisturbed)
        {
            if (ConnectionIsDisturbed == isConnectionDisturbed) return; //nothing changed
                
            ConnectionIsDisturbed = isConnectionDisturbed;

            InvokePropertyChanged(nameof(ConnectionIsDisturbed));
        }

        private  void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventmessages)
        {
            // The loop returns after the first SimulationUpdateMessage. Messages after it in the
            // same list are not looked at, while connection-state messages before it are handled.
            foreach (var msg in eventmessages)
            {
                var cmSimulationUpdateMessage = msg as SimulationUpdateMessage;
                if (cmSimulationUpdateMessage != null)
                {
                    HandleSimulationUpdateEventMessage(cmSimulationUpdateMessage);
                    return;
                }
                
                var connectionStateEvent = msg as CommunicationStateChangedEventMessage;
                if (connectionStateEvent != null)
                {
                    // A stopped connection closes the UI. Any other state counts as disturbed
                    // only while Disturbed.
                    if(connectionStateEvent.CommunicationState == CommunicationState.Stopped)
                    {
                        _component.Function.SendCloseRequest();
                    }
                    else
                    {
                        UpdateConnectionState(connectionStateEvent.CommunicationState == CommunicationState.Disturbed);
                    }
                }
            }
        }

        /// <summary>
        /// Each part of the message is optional and applied only when present, so one message can
        /// carry any mix of data, lock result, connection state and identification.
        /// </summary>
        private void HandleSimulationUpdateEventMessage(SimulationUpdateMessage updateSimulation)
        {
            if (updateSimulation.LockingFailed)
            {
                LockFailed = true;
                InvokePropertyChanged(nameof(LockFailed));
            }

            if (updateSimulation.SimulationData != null)
            {
                SimulationPageViewModel.Update(updateSimulation.SimulationData);
            }

            if (updateSimulation.CommunicationState != null)
            {
                UpdateConnectionState(updateSimulation.CommunicationState.Value ==
                                      CommunicationState.Disturbed);
            }

            if (updateSimulation.IdentificationData != null)
            {
                _identificationAreaVm.UpdateData(updateSimulation.IdentificationData.Value);
            }
        }

        public async Task CloseAsync(IProgress<ProgressInfo> progress)
        {
            // Stopping the page first means no further simulation changes are sent while the
            // dialog asks or deactivates.
            await SimulationPageViewModel.StopUpdatesAsync();

            // The question is asked only when a simulation is on, the lock was obtained and the
            // connection is working; otherwise the dialog just closes.
            if (IsSimulationActive && !LockFailed && !ConnectionIsDisturbed)
            {
                // Ask in a modal dialog if Simulation shall be deactivated:
                var result = await  _component.FrameUi.ShowMessageBoxAsync(
                    CmGuiResourceStrings.SimulationActiveMsgText,
                    CmGuiResourceStrings.SimulationActiveMsgHeader,
                    MessageBoxButton.YesNo);

                if (result == MessageBoxResult.Yes)
                {
                    // CancellationToken.None is used because the page's token was already
                    // cancelled above. A failed deactivation is only logged.
                    var deactivateSimulationResponse =
                        await _component.DtmUiMessaging.SendMessageAsync(new DeactivateSimulationRequest(_component.Function.InvokeId), null, CancellationToken.None);

                    var deactivateSimulationGeneralResponse = (GeneralResponse)deactivateSimulationResponse;
                    if (!deactivateSimulationGeneralResponse.Success)
                    {
                        _component.Logger.LogWarning(this, "Deactivation of Simulation returned an error: {0}", deactivateSimulationGeneralResponse.ErrorMessage);
                    }
                }
            }

            // Unsubscribing happens last, so events are still handled while the message box is
            // open.
            _component.DtmUiMessaging.DtmSpecificEventOccured -= HandleDtmSpecificEvent;
        }

        public void InvokeStandardAction(StandardActionId action)
        {
            // Only Close is handled; every other standard action is ignored.
            if (action == StandardActionId.Close)
            {
                _component.Function.SendCloseRequest();
            }
        }
    }
}
