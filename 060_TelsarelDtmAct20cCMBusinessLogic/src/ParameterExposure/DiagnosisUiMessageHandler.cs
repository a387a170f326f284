/*
 * Serves the diagnosis view of the device UI. On an init request it opens an internal connection,
 * refreshes a fixed set of diagnosis parameters from the device into the online dataset, and then
 * reads that dataset to answer with diagnosis data (overall status, per-diagnosis items, LED
 * states, operation hours) and identification data. The constructor registers for cyclic updates
 * and subscribes to parameter-change events, so later online value changes to the watched ids are
 * pushed to the UI as event messages. Unregister detaches the handler, releases the update
 * registration and closes the connection, if one was opened.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Dtm;
using Nito.AsyncEx;
using Telsarel.CANopen.DataTypes.Communication;
using Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations;
using Telsarel.Dtm.Act20cCM.Shared.Messages;
using Telsarel.Dtm.Act20cCM.Shared.Resources;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Common.Resources;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
using DataSource = SydaRio.DtmManager.ParameterExposure.DataSource;
using IdentificationData = Telsarel.Dtm.Common.BusinessLogic.ParameterExposure.IdentificationData;
using SystemConstants = Telsarel.Dtm.Act20cCM.Shared.Definitions.ParameterIds;


namespace Telsarel.Dtm.Act20cCM.BusinessLogic.ParameterExposure
{
    internal class DiagnosisUiMessageHandler : IUiMessageHandler
    {
        /// <summary>
        /// Ids read from the device on init, and the filter that decides which change events
        /// trigger a diagnosis update. DeviceTag is in this list, so a change to it sends both a
        /// diagnosis update and an identification update.
        /// </summary>
        private static readonly string[] DiagnosisParameterIds = new[]
        {
            SystemConstants.NE107DeviceStatus,
            SystemConstants.NE107PrimDiagStatus01To08,
            SystemConstants.RelayStatus,
            SystemConstants.DeviceOperationTime,
            SystemConstants.DeviceTag
        };

        private readonly IIdentificationDataService _identificationDataService;

        private readonly IDtmComponentAsync _dtmComponent;
        private readonly SydaRio.DtmManager.Parameter.Model.OnlineParameterModel _onlineDataset;
        private readonly IEventAggregator _eventAggregator;
        private readonly IDisposable _updateHandle;
        private readonly IInternalCommunicationAsync<CanOpenTransactionRequest, CanOpenTransactionResponse> _internalCommunication;
        private readonly IDeviceCommunicationAsync _deviceCommunication;
        private readonly Guid _invokeId;
        /// <summary>
        /// Stays null until the init request opens the connection, which is why it is not readonly;
        /// Unregister disposes it only if it was set.
        /// </summary>
        private IConnectionHandle<CanOpenTransactionRequest, CanOpenTransactionResponse> _communicationHandle;

        public DiagnosisUiMessageHandler(
            IDtmComponentAsync dtmComponent,
            SydaRio.DtmManager.Parameter.Model.OnlineParameterModel onlineDataset,
            IEventAggregator eventAggregator,
            IIdentificationDataService identificationDataService,
            IInternalCommunicationAsync<CanOpenTransactionRequest, CanOpenTransactionResponse> internalCommunication,
            ICyclicUpdatesController cyclicUpdatesController,
            IDeviceCommunicationAsync deviceCommunication,
            Guid invokeId)
        {
            _dtmComponent = dtmComponent;
            _onlineDataset = onlineDataset;
            _eventAggregator = eventAggregator;
            this._identificationDataService = identificationDataService;
            _internalCommunication = internalCommunication;
            _deviceCommunication = deviceCommunication;
            _invokeId = invokeId;
            // The returned registration is kept so that Unregister can dispose it.
            _updateHandle = cyclicUpdatesController.RegisterForUpdates();
            // Subscribing here means change events can arrive before any init request; the handler
            // reads the online dataset whether or not a connection has been opened.
            RegisterEventHandler();
        }

        public Task<DtmResponseMessage> ProcessMessageAsync(DtmRequestMessage requestMessage, CancellationToken cancellationToken)
        {
            // Only the init request is handled. Any other message yields a faulted task rather
            // than a synchronous throw, so the caller sees the NotImplementedException when it
            // awaits.
            if (requestMessage is CmDiagnosisInitRequest)
            {
                return ProcessDiagnosisInitRequestAsync();
            }
            return Task.FromException<DtmResponseMessage>(new NotImplementedException());
        }

        public void Unregister()
        {
            UnregisterEventHandler();
            _updateHandle.Dispose();
            _communicationHandle?.Dispose();
        }

        private async Task<DtmResponseMessage> ProcessDiagnosisInitRequestAsync()
        {
            // Guards against a second init request replacing the held handle; the check runs in
            // debug builds only.
            System.Diagnostics.Debug.Assert(_communicationHandle == null, "_communicationHandle == null");

            // The stop callback ties the UI's lifetime to the connection. CancellationToken.None
            // means this open cannot be cancelled from here.
            _communicationHandle = await _internalCommunication.OpenConnectionAsync(StopCommunicationCallback, null, CancellationToken.None, "Diagnosis UI").ConfigureAwait(false);

            // This must finish before the reads below; otherwise the response would be built from
            // whatever values the online dataset held before the refresh.
            await _deviceCommunication.RefreshOnlineDatasetFromDeviceAsync(_communicationHandle, DiagnosisParameterIds).ConfigureAwait(false);

            // Both reads use the online dataset that was just refreshed.
            var diagnosisData = GetDiagnosisData();
            var identificationData = GetIdentificationData();

            return new CmDiagnosisInitResponse(diagnosisData, identificationData);
        }

        /// <summary>
        /// Called by the communication layer when the connection stops; it closes the UI window
        /// that belongs to this handler's invoke id.
        /// </summary>
        private Task StopCommunicationCallback()
        {
            return _dtmComponent.FrameApplication.FrameUi.CloseDtmUiAsync(new InvokeId(_invokeId));
        }

        /// <summary>
        /// Builds the seven primary-diagnosis items in display order. Item 07 is listed after 04 so
        /// that every Configuration item comes before the Hardware items 05 and 06. The overall
        /// status is read from NE107DeviceStatus.
        /// </summary>
        private static DeviceDiagnosisInfo GetDiagnosisInfo(SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess.IParameterAccess parameterAccess)
        {
            var diagnosisItems = new[]
            {
                CreateDiagnosisItem(parameterAccess, SystemConstants.NE107PrimDiagStatus01OutOfRange, UserInterfaceLabels.DiagnosisGroupLabel_OperatingConditions, GeneratedResources.NE107PrimDiagSetup01OutOfRange_Label), // Primary diagnosis
                CreateDiagnosisItem(parameterAccess, SystemConstants.NE107PrimDiagStatus02SimulationActiveAtAI, UserInterfaceLabels.DiagnosisGroupLabel_Configuration, GeneratedResources.NE107PrimDiagSetup02SimulationActiveAtAI_Label), // Primary diagnosis
                CreateDiagnosisItem(parameterAccess, SystemConstants.NE107PrimDiagStatus03SimulationActiveAtAO, UserInterfaceLabels.DiagnosisGroupLabel_Configuration, GeneratedResources.NE107PrimDiagSetup03SimulationActiveAtAO_Label), // Primary diagnosis
                CreateDiagnosisItem(parameterAccess, SystemConstants.NE107PrimDiagStatus04SimulationActiveAtRelay, UserInterfaceLabels.DiagnosisGroupLabel_Configuration, GeneratedResources.NE107PrimDiagSetup04SimulationActiveAtRelay_Label), // Primary diagnosis
                CreateDiagnosisItem(parameterAccess, SystemConstants.NE107PrimDiagStatus07DipSwitchChanged, UserInterfaceLabels.DiagnosisGroupLabel_Configuration, GeneratedResources.NE107PrimDiagSetup07DipSwitchChanged_Label), // Primary diagnosis
                CreateDiagnosisItem(parameterAccess, SystemConstants.NE107PrimDiagStatus05InternalError, UserInterfaceLabels.DiagnosisGroupLabel_Hardware, GeneratedResources.NE107PrimDiagSetup05InternalError_Label), // Primary diagnosis
                CreateDiagnosisItem(parameterAccess, SystemConstants.NE107PrimDiagStatus06BusCommDisturbed, UserInterfaceLabels.DiagnosisGroupLabel_Hardware, GeneratedResources.NE107PrimDiagSetup06BusCommDisturbed_Label), // Primary diagnosis
            };

            // The raw int is cast to the enum without validation; a value that matches no case in
            // ToStatusFlag gives a null flag instead of an error.
            var deviceStatus = (NE107Status)parameterAccess.GetParameterValue<int>(SystemConstants.NE107DeviceStatus);

            return new DeviceDiagnosisInfo
            {
                DeviceStatusFlag = ToStatusFlag(deviceStatus),
                DiagnosisItems = diagnosisItems
            };
        }

        /// <summary>
        /// DiagnosisDisabled and any unknown value map to null here, whereas GetPowerLedStatus
        /// treats DiagnosisDisabled as green and throws on unknown values.
        /// </summary>
        private static StatusFlag? ToStatusFlag(NE107Status deviceStatus)
        {
            switch (deviceStatus)
            {
                    case NE107Status.DiagnosisEnabled:
                    return StatusFlag.Ok;
                    case NE107Status.OutOfSpecification:
                    return StatusFlag.OutOfSpecification;
                    case NE107Status.Failure:
                    return StatusFlag.Failure;
                    case NE107Status.MaintenanceRequired:
                    return StatusFlag.Maintenance;
                    case NE107Status.FunctionCheck:
                    return StatusFlag.FunctionCheck;
                default:
                    return default(StatusFlag?);
            }
        }

        private static DiagnosisItem CreateDiagnosisItem(SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess.IParameterAccess parameterAccess, string statusParameterId, string groupLabel, string label)
        {
            // Each status value combines a category (failure, maintenance, and so on) with a
            // _Signal or _NoSignal variant.
            var diagnosis = (NE107PrimDiagStatus)parameterAccess.GetParameterValue<int>(statusParameterId);

            // Relies on the enum's ordering: a value at or above MaintenanceRequired_Signal counts
            // as active, but DiagnosisDisabled_Signal is excluded even though it passes the
            // comparison.
            var isActive = diagnosis >= NE107PrimDiagStatus.MaintenanceRequired_Signal &&
                           diagnosis != NE107PrimDiagStatus.DiagnosisDisabled_Signal;

            var diagnosisItem = new DiagnosisItem
            {
                Group = groupLabel,
                ConfiguredStatusFlag = GetConfiguredStatus(diagnosis),
                Id = statusParameterId,
                IsActive = isActive,
                Label = label
            };

            // The disabled text takes precedence over the active text. An item that is neither
            // disabled nor active leaves TextBody unset.
            if (diagnosis == NE107PrimDiagStatus.DiagnosisDisabled_NoSignal || diagnosis == NE107PrimDiagStatus.DiagnosisDisabled_Signal)
            {
                diagnosisItem.TextBody = UserMessages.Diagnosis_DiagnosisDisabled_TextBody;
            }
            else if (isActive)
            {
                // Returns null for any id outside the seven ids handled in GetDiagnosisTextBody.
                diagnosisItem.TextBody = GetDiagnosisTextBody(statusParameterId);
            }

            return diagnosisItem;
        }

        /// <summary>
        /// The Signal and NoSignal variants of a category give the same flag, so this reports the
        /// configured category whether or not the diagnosis is currently signalling. Disabled and
        /// unknown values give null.
        /// </summary>
        private static StatusFlag? GetConfiguredStatus(NE107PrimDiagStatus status)
        {
            switch (status)
            {
                case NE107PrimDiagStatus.OutOfSpecification_NoSignal:
                case NE107PrimDiagStatus.OutOfSpecification_Signal:
                {
                    return StatusFlag.OutOfSpecification; // UC9, UC16
                }

                case NE107PrimDiagStatus.Failure_NoSignal:
                case NE107PrimDiagStatus.Failure_Signal:
                {
                    return StatusFlag.Failure; // UC10, UC17
                }

                case NE107PrimDiagStatus.MaintenanceRequired_NoSignal:
                case NE107PrimDiagStatus.MaintenanceRequired_Signal:
                {
                    return StatusFlag.Maintenance; // UC11, UC18
                }

                case NE107PrimDiagStatus.FunctionCheck_NoSignal:
                case NE107PrimDiagStatus.FunctionCheck_Signal:
                {
                    return StatusFlag.FunctionCheck;// UC12, UC19
                }

                default:
                {
                    return default(StatusFlag?);
                }
            }
        }

        /// <summary>
        /// Fills one shared format string with three arguments: description, cause and suggested
        /// action. Each case matches one id used in GetDiagnosisInfo, so a new diagnosis item needs
        /// a case here too; without one, its active text body is null.
        /// </summary>
        private static string GetDiagnosisTextBody(string statusParameterId)
        {
            var diagnosisActiveTextBody = CmGuiResourceStrings.Diagnosis_ActivePrimDiag_FormatString;
            switch (statusParameterId)
            {
                case SystemConstants.NE107PrimDiagStatus01OutOfRange:
                {
                    return string.Format(
                        diagnosisActiveTextBody,
                        GeneratedResources.NE107PrimDiagSetup01OutOfRange_Description,
                        CmGuiResourceStrings.Diagnosis_01_InputFailure_Cause,
                        CmGuiResourceStrings.Diagnosis_01_InputFailure_SuggestedAction);
                }
                case SystemConstants.NE107PrimDiagStatus02SimulationActiveAtAI:
                {
                    return string.Format(
                        diagnosisActiveTextBody,
                        GeneratedResources.NE107PrimDiagSetup02SimulationActiveAtAI_Description,
                        CmGuiResourceStrings.Diagnosis_02_SimulationAnalogInput_Cause,
                        CmGuiResourceStrings.Diagnosis_02_SimulationAnalogInput_SuggestedAction);
                }
                case SystemConstants.NE107PrimDiagStatus03SimulationActiveAtAO:
                {
                    return string.Format(
                        diagnosisActiveTextBody,
                        GeneratedResources.NE107PrimDiagSetup03SimulationActiveAtAO_Description,
                        CmGuiResourceStrings.Diagnosis_03_SimulationAnalogOutput_Cause,
                        CmGuiResourceStrings.Diagnosis_03_SimulationAnalogOutput_SuggestedAction);
                }
                case SystemConstants.NE107PrimDiagStatus04SimulationActiveAtRelay:
                {
                    return string.Format(
                        diagnosisActiveTextBody,
                        GeneratedResources.NE107PrimDiagSetup04SimulationActiveAtRelay_Description,
                        CmGuiResourceStrings.Diagnosis_04_SimulationRelay_Cause,
                        CmGuiResourceStrings.Diagnosis_04_SimulationRelay_SuggestedAction);
                }
                case SystemConstants.NE107PrimDiagStatus05InternalError:
                {
                    return string.Format(
                        diagnosisActiveTextBody,
                        GeneratedResources.NE107PrimDiagSetup05InternalError_Description,
                        CmGuiResourceStrings.Diagnosis_05_InternalError_Cause,
                        CmGuiResourceStrings.Diagnosis_05_InternalError_SuggestedAction);
                }
                case SystemConstants.NE107PrimDiagStatus06BusCommDisturbed:
                {
                    return string.Format(
                        diagnosisActiveTextBody,
                        GeneratedResources.NE107PrimDiagSetup06BusCommDisturbed_Description,
                        CmGuiResourceStrings.Diagnosis_06_BusCommunicationDisturbed_Cause,
                        CmGuiResourceStrings.Diagnosis_06_BusCommunicationDisturbed_SuggestedAction);
                }
                case SystemConstants.NE107PrimDiagStatus07DipSwitchChanged:
                {
                    return string.Format(
                        diagnosisActiveTextBody,
                        GeneratedResources.NE107PrimDiagSetup07DipSwitchChanged_Description,
                        CmGuiResourceStrings.Diagnosis_07_DipSwitchChanged_Cause,
                        CmGuiResourceStrings.Diagnosis_07_DipSwitchChanged_SuggestedAction);
                }
                default:
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// DeviceOperationTime is in the refreshed id list, so after init this value comes from the
        /// device.
        /// </summary>
        private static uint GetOperationHours(SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess.IParameterAccess parameterAccess)
        {
            return parameterAccess.GetParameterValue<uint>(SystemConstants.DeviceOperationTime);
        }

        /// <summary>
        /// DiagnosisDisabled shows the same green LED as DiagnosisEnabled. Any unmapped value
        /// throws, and the exception propagates out of GetDiagnosisData, so the init request or the
        /// change handler fails.
        /// </summary>
        private static LEDStatus GetPowerLedStatus(SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess.IParameterAccess parameterAccess)
        {
            var deviceStatus = (NE107Status)parameterAccess.GetParameterValue<int>(SystemConstants.NE107DeviceStatus);

            switch (deviceStatus)
            {
                case NE107Status.DiagnosisEnabled:
                    return LEDStatus.PermanentGreen;
                case NE107Status.OutOfSpecification:
                case NE107Status.Failure:
                    return LEDStatus.RedBlinking;
                case NE107Status.MaintenanceRequired:
                    return LEDStatus.RedFlashing;
                case NE107Status.FunctionCheck:
                    return LEDStatus.Off;
                case NE107Status.DiagnosisDisabled:
                    return LEDStatus.PermanentGreen;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The alarm LED mirrors the relay status boolean directly.
        /// </summary>
        private static CmLedInfo GetLedInfo(SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess.IParameterAccess parameterAccess)
        {
            return new CmLedInfo
            {
                PwrLed = GetPowerLedStatus(parameterAccess),
                AlarmLed = parameterAccess.GetParameterValue<bool>(SystemConstants.RelayStatus)
            };
        }

        /// <summary>
        /// Delegates to the injected service, which builds the data from the device tag.
        /// </summary>
        private IdentificationData GetIdentificationData()
        {
            var parameterAccess = _onlineDataset.ParameterAccess;
            return _identificationDataService.GetIdentificationData(parameterAccess);
        }

        /// <summary>
        /// All three parts are read from the same ParameterAccess instance.
        /// </summary>
        private CmDiagnosisData GetDiagnosisData()
        {
            var parameterAccess = _onlineDataset.ParameterAccess;

            return new CmDiagnosisData
            {
                DiagnosisInfo = GetDiagnosisInfo(parameterAccess),
                LedInfo = GetLedInfo(parameterAccess),
                TotalOperationHours = GetOperationHours(parameterAccess),
            };
        }

        /// <summary>
        /// Must remove the same method group that RegisterEventHandler added; otherwise the
        /// aggregator would keep calling this handler after Unregister.
        /// </summary>
        private void UnregisterEventHandler()
        {
            _eventAggregator.ParameterChanged -= HandleParameterChanged;
        }

        private void RegisterEventHandler()
        {
            _eventAggregator.ParameterChanged += HandleParameterChanged;
        }

        /// <summary>
        /// Ignores events from non-online sources and events in which no value changed. A null
        /// ChangedParameters is treated as "anything may have changed", so both updates are sent.
        /// Example: {RelayStatus} sends only a diagnosis update, while {DeviceTag} sends both,
        /// because DeviceTag is also in DiagnosisParameterIds.
        /// </summary>
        private void HandleParameterChanged(object sender, ParameterChangedEventArgs e)
        {
            if (e.DataSource != DataSource.Online || !e.ParameterValueChanged)
            {
                return;
            }

            if (e.ChangedParameters == null || e.ChangedParameters.Intersect(DiagnosisParameterIds).Any())
            {
                SendDiagnosisDataUpdateToUi();
            }

            if (e.ChangedParameters == null || e.ChangedParameters.Contains(SystemConstants.DeviceTag))
            {
                SendIdentificationDataUpdateToUi();
            }
        }

        /// <summary>
        /// The event carries only identification data; CmDiagnosisData is left unset, so the UI
        /// receives a partial update.
        /// </summary>
        private void SendIdentificationDataUpdateToUi()
        {
            var identificationData = GetIdentificationData();

            var eventMessage = new CmDiagnosisUpdateEventMessage
            {
                IdentificationData = identificationData
            };

            _dtmComponent.Functions.SendUiFunctionEvent(eventMessage);
        }

        /// <summary>
        /// Rebuilds the whole diagnosis data set, not just the changed items, and leaves
        /// IdentificationData unset in the event.
        /// </summary>
        private void SendDiagnosisDataUpdateToUi()
        {
            var diagnosisData = GetDiagnosisData();

            var eventMessage = new CmDiagnosisUpdateEventMessage
            {
                CmDiagnosisData = diagnosisData
            };
            _dtmComponent.Functions.SendUiFunctionEvent(eventMessage);
        }
    }
}
