/*
 * Runs the device's simulation screen: it switches the analog input, analog output and relay
 * simulation on or off, writes their values to the device, and keeps the UI in step with the
 * online dataset. An init request opens the connection, refreshes the simulation parameters from
 * the device, tries to hold a long-lived device lock, and returns the current simulation and
 * identification data. Simulation and deactivate requests each take a short lock, edit a working
 * copy, commit it, write the dirty parameters and raise a parameter-changed event. Online change
 * events are turned into UI update messages. Unregister releases everything and then lets the
 * connection's stop callback finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.ParameterExposure;
using Nito.AsyncEx;
using Telsarel.CANopen.DataTypes.Communication;
using Telsarel.Dtm.Act20cCM.BusinessLogic.Model;
using Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations;
using Telsarel.Dtm.Act20cCM.Shared.Messages;
using Telsarel.Dtm.Act20cCM.Shared.Resources;
using Telsarel.Dtm.Common.BusinessLogic;
using IFunctionController = Cynorix.Dtm.CommonComponent.Contract.IFunctionController;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// Dispatches three request types; the connection handle used by every device call is assigned
    /// only in the init path.
    /// </summary>
    public class SimulationUiMessageHandler : IUiMessageHandler
    {
        private readonly IDtmComponentAsync _dtmComponent;
        private readonly OnlineParameterModel _onlineDataset;
        private readonly IDeviceCommunicationAsync _deviceCommunication;
        private readonly IIdentificationDataService _identificationDataService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IInternalCommunicationAsync<CanOpenTransactionRequest, CanOpenTransactionResponse> _internalCommunication;
        private readonly IFunctionController _functionController;
        private readonly Guid _invokeId;

        /// <summary>
        /// Cyclic update registration taken in the constructor and held for the handler's lifetime;
        /// Unregister disposes it and nulls it, so a second Unregister skips it.
        /// </summary>
        private IDisposable _updateHandle;
        private readonly CmLockingService _lockingService;
        /// <summary>
        /// Set only by Unregister; StopCommunicationCallback awaits it, so a stop request on the
        /// connection completes only after the handler has been unregistered.
        /// </summary>
        private readonly AsyncManualResetEvent _unregistered = new AsyncManualResetEvent();
        /// <summary>
        /// True until the first SimulationFunctionRequest, which alone also pushes identification
        /// data to the UI before being processed.
        /// </summary>
        private bool _initialize = true;

        private IConnectionHandle<CanOpenTransactionRequest, CanOpenTransactionResponse> _connectionHandle;
        /// <summary>
        /// Refreshed from the device on init, and any change to one of these ids triggers a
        /// simulation data update to the UI.
        /// </summary>
        private static readonly string[] SimulationParameterIds = new string[] { "AISimulationActive", "AISimulationValue", "AIRange", "AOSimulationActive", "AOSimulationValue", "AORange", "RelaySimulationActive", "RelaySimulationValue", "AIMeasuringMethod" };
        /// <summary>
        /// Holds the ids this handler is publishing itself, so HandleParameterChanged can skip that
        /// echo; null outside that window.
        /// </summary>
        private IEnumerable<string> _publishingChanges;
        /// <summary>
        /// Long-lived lock from the init path, with LockLostCallback attached; stays null when
        /// locking failed.
        /// </summary>
        private IDisposable _lockHandle;

        public SimulationUiMessageHandler(IDtmComponentAsync dtmComponent, OnlineParameterModel onlineDataset, IDeviceCommunicationAsync deviceCommunication, IIdentificationDataService identificationDataService, IEventAggregator eventAggregator, IInternalCommunicationAsync<CanOpenTransactionRequest, CanOpenTransactionResponse> internalCommunication, ICyclicUpdatesController cyclicUpdatesController, IBusMappings busMappings, IDtmLogger dtmLogger, IFunctionController functionController, Guid invokeId)
        {
            _dtmComponent = dtmComponent;
            _onlineDataset = onlineDataset;
            _deviceCommunication = deviceCommunication;
            _identificationDataService = identificationDataService;
            _eventAggregator = eventAggregator;
            _updateHandle = cyclicUpdatesController.RegisterForUpdates();
            _internalCommunication = internalCommunication;
            _functionController = functionController;
            _invokeId = invokeId;
            // The handler owns this locking service and disposes it in Unregister.
            _lockingService = new CmLockingService(busMappings, internalCommunication, eventAggregator, onlineDataset, dtmLogger);
            RegisterEventHandler();
        }

        /// <summary>
        /// Picks the path by the request's runtime type. The token is not passed on, and every path
        /// uses CancellationToken.None. Unknown types return a faulted task instead of throwing
        /// synchronously.
        /// </summary>
        public Task<DtmResponseMessage> ProcessMessageAsync(DtmRequestMessage requestMessage, CancellationToken cancellationToken)
        {
            if (requestMessage is SimulationInitRequest)
            {
                return ProcessSimulationInitRequestAsync();
            }

            if (requestMessage is DeactivateSimulationRequest)
            {
                return ProcessDeactivateSimulationRequestAsync();
            }
            if (requestMessage is SimulationFunctionRequest simulationFunctionRequest)
            {
                if (_initialize)
                {
                    _initialize = false;
                    SendIdentificationDataUpdateToUi();
                }
                return ProcessSimulationRequestAsync(simulationFunctionRequest);
            }
            return Task.FromException<DtmResponseMessage>(new NotImplementedException());
        }

        private async Task<DtmResponseMessage> ProcessDeactivateSimulationRequestAsync()
        {
            // Takes a per-request lock with an empty lost callback; when it fails, nothing is
            // changed and the UI gets a Device_Locked failure.
            var lockResult = await _lockingService.LockDeviceAsync(_connectionHandle, () => { }, CancellationToken.None).ConfigureAwait(false);

            if (!lockResult.ContainsValue)
            {
                return new GeneralResponse(false, CmGuiResourceStrings.Device_Locked);
            }

            // Disposing the lock value releases it after the write and event, including on an
            // exception.
            using (lockResult.Value)
            {
                // Edits go to a working copy and reach the online dataset only through
                // CommitChanges.
                var workingCopy = _onlineDataset.CreateWorkingCopy();
                var parameterAccess = workingCopy.ParameterAccess;

                parameterAccess.SetParameterValue("RelaySimulationActive", false);
                parameterAccess.SetParameterValue("AISimulationActive", false);
                parameterAccess.SetParameterValue("AOSimulationActive", false);

                // Only parameters the working copy marks dirty are written; with none, nothing is
                // committed or written and success is still returned.
                var notCommittedParameterIds = parameterAccess.AllParameters.Where(parameter => parameter.IsDirty).Select(parameter => parameter.Id).ToList();

                if (notCommittedParameterIds.Any())
                {
                    workingCopy.CommitChanges();
                    var changedParameters = await _deviceCommunication.WriteParametersToDeviceAsync(_connectionHandle, notCommittedParameterIds).ConfigureAwait(false);
                    // _publishingChanges is null here, so HandleParameterChanged reacts to this
                    // event and pushes a simulation update if any changed id is a simulation
                    // parameter.
                    _eventAggregator.OnParameterChanged(changedParameters, DataSource.Online);
                }
                return new GeneralResponse(true, null);
            }
        }

        /// <summary>
        /// Releases the lock, the locking service, the event subscription, the update registration
        /// and the connection, then signals _unregistered last.
        /// </summary>
        public void Unregister()
        {
            _lockHandle?.Dispose();
            _lockingService.Dispose();
            UnregisterEventHandler();
            if (_updateHandle != null)
            {
                _updateHandle.Dispose();
                _updateHandle = null;
            }
            _connectionHandle?.Dispose();
            _unregistered.Set();
        }

        private void UnregisterEventHandler()
        {
            _eventAggregator.ParameterChanged -= HandleParameterChanged;
        }

        private void RegisterEventHandler()
        {
            _eventAggregator.ParameterChanged += HandleParameterChanged;
        }

        private void HandleParameterChanged(object sender, ParameterChangedEventArgs e)
        {
            // Ignores offline sources, events without value changes, and the exact list this
            // handler is publishing. SequenceEqual is order-sensitive: while publishing
            // ["AISimulationValue"], an event with that list is skipped, but
            // ["AISimulationValue","AIRange"] is not.
            if (e.DataSource != DataSource.Online || !e.ParameterValueChanged || (e.ChangedParameters != null && _publishingChanges != null && e.ChangedParameters.SequenceEqual(_publishingChanges)))
            {
                return;
            }

            // A null list counts as "anything may have changed", so both the simulation update and
            // the identification update are sent.
            if (e.ChangedParameters == null || e.ChangedParameters.Intersect(SimulationParameterIds).Any())
            {
                SendSimulationDataUpdateToUi();
            }

            if (e.ChangedParameters == null || e.ChangedParameters.Contains("DeviceTag"))
            {
                SendIdentificationDataUpdateToUi();
            }
        }

        /// <summary>
        /// Reads current values from the online dataset, not the device.
        /// </summary>
        private void SendSimulationDataUpdateToUi()
        {
            var simulationData = GetSimulationInfo();
            var simulationUpdateMessage = new SimulationUpdateMessage { SimulationData = simulationData };
            _dtmComponent.Functions.SendUiFunctionEvent(simulationUpdateMessage);
        }

        private async Task<DtmResponseMessage> ProcessSimulationRequestAsync(SimulationFunctionRequest simulationFunctionRequest)
        {
            var lockResult = await _lockingService.LockDeviceAsync(_connectionHandle, () => { }, CancellationToken.None).ConfigureAwait(false);

            if (!lockResult.ContainsValue)
            {
                return new SimulationFunctionResponse(false, CmGuiResourceStrings.Device_Locked);
            }

            using (lockResult.Value)
            {
                var workingCopy = _onlineDataset.CreateWorkingCopy();
                var parameterAccess = workingCopy.ParameterAccess;
                CmSimulationData data = simulationFunctionRequest.SimulationData;

                parameterAccess.SetParameterValue("RelaySimulationActive", data.RelaySimulationActive);
                parameterAccess.SetParameterValue("AISimulationActive", data.AiSimulationActive);
                parameterAccess.SetParameterValue("AOSimulationActive", data.AoSimulationActive);
                parameterAccess.SetParameterValue("RelaySimulationValue", data.RelaySimulationValue);
                // Analog simulation values are written through the ScaledValue property rather
                // than as the raw parameter value, matching how GetSimulationInfo reads them.
                parameterAccess.SetParameterProperty<double>("AISimulationValue", CmPropertyIds.ScaledValue, data.AiSimulationValue);
                parameterAccess.SetParameterProperty<double>("AOSimulationValue", CmPropertyIds.ScaledValue, data.AoSimulationValue);

                var notCommittedParameterIds = parameterAccess.AllParameters.Where(parameter => parameter.IsDirty).Select(parameter => parameter.Id).ToList();

                if (notCommittedParameterIds.Any())
                {
                    workingCopy.CommitChanges();
                    var changedParameters = await _deviceCommunication.WriteParametersToDeviceAsync(_connectionHandle, notCommittedParameterIds).ConfigureAwait(false);
                    // Materialized and set just before raising the event and cleared right after,
                    // so that this handler's own listener skips an event carrying this exact list.
                    _publishingChanges = changedParameters.ToList();
                    _eventAggregator.OnParameterChanged(_publishingChanges, DataSource.Online);
                    _publishingChanges = null;
                }
                return new SimulationFunctionResponse(true, null);
            }
        }

        private async Task<DtmResponseMessage> ProcessSimulationInitRequestAsync()
        {
            // Opens the connection labelled "Simulation UI"; the stop and state callbacks are tied
            // to this handler's lifetime.
            _connectionHandle = await _internalCommunication.OpenConnectionAsync(StopCommunicationCallback, CommunicationStateChanged, CancellationToken.None, "Simulation UI").ConfigureAwait(false);

            // Only the simulation parameters are refreshed; the resulting event is flagged as
            // triggered by a device data refresh.
            var changedParameters = await _deviceCommunication.RefreshOnlineDatasetFromDeviceAsync(_connectionHandle, SimulationParameterIds).ConfigureAwait(false);
            _eventAggregator.OnParameterChanged(changedParameters, DataSource.Online, triggeredByDeviceDataRefresh: true);

            // Failing to lock is not fatal: init still returns data, and LockingFailed tells the
            // UI the device is held elsewhere.
            var lockResult = await _lockingService.LockDeviceAsync(_connectionHandle, LockLostCallback, CancellationToken.None);
            if (lockResult.ContainsValue)
            {
                _lockHandle = lockResult.Value;
            }

            // Read after the refresh, so the response reflects device values rather than older
            // dataset contents.
            SimulationData simulationData = GetSimulationInfo();
            IdentificationData identificationData = GetIdentificationData();
            SendIdentificationDataUpdateToUi();
            return new SimulationInitResponse(simulationData, identificationData) { LockingFailed = !lockResult.ContainsValue };
        }

        private void LockLostCallback()
        {
            // Sent through _functionController rather than _dtmComponent.Functions; the message
            // carries only the LockingFailed flag.
            _functionController.SendUiFunctionEvent(new SimulationUpdateMessage { LockingFailed = true });
        }

        /// <summary>
        /// Connection state changes trigger no action here.
        /// </summary>
        private void CommunicationStateChanged(CommunicationState communicationState)
        {
        }

        /// <summary>
        /// The returned task completes only when Unregister sets _unregistered.
        /// </summary>
        private Task StopCommunicationCallback()
        {
            return _unregistered.WaitAsync();
        }

        /// <summary>
        /// Builds the UI snapshot from the online dataset. AORange and AIMeasuringMethod are cast
        /// from int to their enums, AIRange stays an int, and the analog values come from
        /// ScaledValue.
        /// </summary>
        private SimulationData GetSimulationInfo()
        {
            var parameterAccess = _onlineDataset.ParameterAccess;
            return new SimulationData
                {
                    AiRange = parameterAccess.GetParameterValue<int>("AIRange"),
                    AiMeasuringMethod = (AIMeasuringMethods)parameterAccess.GetParameterValue<int>("AIMeasuringMethod"),
                    AoRange = (AORanges)parameterAccess.GetParameterValue<int>("AORange"),
                    CmSimulationData = new CmSimulationData
                    {
                        AiSimulationActive = parameterAccess.GetParameterValue<bool>("AISimulationActive"),
                        AoSimulationActive = parameterAccess.GetParameterValue<bool>("AOSimulationActive"),
                        RelaySimulationActive = parameterAccess.GetParameterValue<bool>("RelaySimulationActive"),
                        AiSimulationValue = parameterAccess.GetParameterProperty<double>("AISimulationValue", CmPropertyIds.ScaledValue),
                        AoSimulationValue = parameterAccess.GetParameterProperty<double>("AOSimulationValue", CmPropertyIds.ScaledValue),
                        RelaySimulationValue = parameterAccess.GetParameterValue<bool>("RelaySimulationValue")
                    }
                };
        }

        /// <summary>
        /// Identification data is derived by the service from the online dataset's current
        /// parameter values.
        /// </summary>
        private IdentificationData GetIdentificationData()
        {
            var parameterAccess = _onlineDataset.ParameterAccess;
            return _identificationDataService.GetIdentificationData(parameterAccess);
        }

        /// <summary>
        /// The update message carries only IdentificationData, with its simulation fields left
        /// unset.
        /// </summary>
        private void SendIdentificationDataUpdateToUi()
        {
            var identificationData = GetIdentificationData();
            var identificationUpdateMessage = new SimulationUpdateMessage { IdentificationData = identificationData };
            _dtmComponent.Functions.SendUiFunctionEvent(identificationUpdateMessage);
        }
    }
}
