/*
 * Feeds the observe screen: it answers the init request with a snapshot of live device values,
 * then pushes updates when those values or the connection state change. On init,
 * HandleInitRequestAsync opens a short-time connection, refreshes the observed parameters plus
 * DeviceTag from the device, and builds the response from the online dataset. Afterwards, the
 * handlers subscribed in the constructor rebuild ObserveData, identification data or the
 * communication state from that same dataset and send them as ObserveUpdateEventMessage through
 * the DTM component. The constructor also registers for cyclic updates, and Unregister undoes both
 * the subscriptions and that registration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Dtm;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Types.Online;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.CANopen.DataTypes.Communication;
using Telsarel.Dtm.Act20cCM.BusinessLogic.Model;
using Telsarel.Dtm.Act20cCM.Shared.Definitions;
using Telsarel.Dtm.Act20cCM.Shared.Messages;
using Telsarel.Dtm.Act20cCM.Shared.Resources;
using Telsarel.Dtm.Common;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
using ParameterModelBase = SydaRio.DtmManager.Parameter.Model.Parameters.Common.ParameterModelBase;
using OnlineParameterModel = SydaRio.DtmManager.Parameter.Model.OnlineParameterModel;
using AIMeasuringMethods = Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations.AIMeasuringMethods;
using RelayModes = Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations.RelayModes;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic.ParameterExposure
{
    internal class ObserveUiMessageHandler : IUiMessageHandler
    {
        /// <summary>
        /// Raw limits are 31792 and -31792. A raw value at or past either one is treated as end of
        /// range: it gets a ≥ or ≤ prefix and sets AnalogInputOutOfRange.
        /// </summary>
        private const int MaxRawValue = 32000 - 208;
        private const int MinRawValue = -32000 + 208;

        /// <summary>
        /// Serves two purposes: it is the list refreshed from the device on init, and the filter
        /// HandleParameterChanged uses to decide whether observe data must be resent. DeviceTag is
        /// not in it, so it is added separately in both places.
        /// </summary>
        private static readonly string[] ObserveParameterIds = new[]
                                                                   {
                                                                       "AIValue",
                                                                       "AIState",
                                                                       "ConnectedDeviceOperationState",
                                                                       "ConnectedDeviceStartsCount",
                                                                       "ConnectedDeviceOperationTime",
                                                                       "HighAlarmState",
                                                                       "HighHighAlarmState",
                                                                       "LowAlarmState",
                                                                       "LowLowAlarmState",
                                                                       "HighHighLimitAlarmsCount",
                                                                       "HighLimitAlarmsCount",
                                                                       "LowLimitAlarmsCount",
                                                                       "LowLowLimitAlarmsCount",
                                                                       "LimitAlarmMaxValue",
                                                                       "LimitAlarmMinValue",
                                                                       "RelayStatus",
                                                                       "AOValue",
                                                                       "AIRange",
                                                                       "AIMeasuringMethod",
                                                                       "AORange",
                                                                       "HighHighLimitAlarmRelayEnable",
                                                                       "HighLimitAlarmRelayEnable",
                                                                       "LowLimitAlarmRelayEnable",
                                                                       "LowLowLimitAlarmRelayEnable",
                                                                       "LowLowLimitAlarmLevel",
                                                                       "LowLowLimitAlarmHysteresis",
                                                                       "LowLimitAlarmLevel",
                                                                       "LowLimitAlarmHysteresis",
                                                                       "HighLimitAlarmLevel",
                                                                       "HighLimitAlarmHysteresis",
                                                                       "HighHighLimitAlarmLevel",
                                                                       "HighHighLimitAlarmHysteresis",
                                                                       "RelayMode",
                                                                       "AIThresholdHysteresis",
                                                                       "AIThresholdValue",
                                                                   };

        /// <summary>
        /// Set only by Unregister; it is never reset afterwards.
        /// </summary>
        private readonly ManualResetEventSlim _unregistered = new ManualResetEventSlim();

        private readonly IIdentificationDataService _identificationDataService;
        private readonly IDeviceCommunicationAsync _deviceCommunication;
        private readonly IEventAggregator _eventAggregator;
        private readonly IInternalCommunicationAsync<CanOpenTransactionRequest, CanOpenTransactionResponse> _internalCommunication;
        private readonly OnlineParameterModel _onlineDataset;
        /// <summary>
        /// Handle from RegisterForUpdates, kept so that Unregister can end the cyclic update
        /// registration.
        /// </summary>
        private readonly IDisposable _updateHandle;
        private readonly IDtmComponentAsync _dtmComponent;

        public ObserveUiMessageHandler(
            IDtmComponentAsync dtmComponent,
            OnlineParameterModel onlineDataset,
            ICyclicUpdatesController cyclicUpdatesController,
            IEventAggregator eventAggregator,
            IIdentificationDataService identificationDataService,
            IInternalCommunicationAsync<CanOpenTransactionRequest, CanOpenTransactionResponse> internalCommunication,
            IDeviceCommunicationAsync deviceCommunication)
        {
            _dtmComponent = dtmComponent;
            _onlineDataset = onlineDataset;
            _eventAggregator = eventAggregator;
            _identificationDataService = identificationDataService;
            _internalCommunication = internalCommunication;
            _deviceCommunication = deviceCommunication;

            // Fields are assigned before the handlers are attached, so an event raised right after
            // subscription already finds every dependency set.
            _updateHandle = cyclicUpdatesController.RegisterForUpdates();
            RegisterEventHandler();
        }

        public Task<DtmResponseMessage> ProcessMessageAsync(DtmRequestMessage requestMessage, CancellationToken cancellationToken)
        {
            // Only InitObserveUiRequest is handled. Any other type yields a faulted task instead
            // of a synchronous throw, so the caller sees the ArgumentException when it awaits the
            // result.
            if (requestMessage is InitObserveUiRequest)
            {
                return HandleInitRequestAsync();
            }

            return Task.FromException<DtmResponseMessage>(new ArgumentException("Message type not supported by business logic.", nameof(requestMessage)));
        }

        private async Task<DtmResponseMessage> HandleInitRequestAsync()
        {
            try
            {
                // The short-time connection is opened with CancellationToken.None and is disposed
                // by the using block once the refresh ends, even if the refresh throws.
                using (var connection = await _internalCommunication.OpenShortTimeConnectionAsync(
                    CancellationToken.None,
                    "Init Observe UI").ConfigureAwait(false))
                {
                    // A new list is built so that adding DeviceTag leaves the static
                    // ObserveParameterIds array unchanged.
                    List<string> refreshIds = ObserveParameterIds.ToList();

                    refreshIds.Add("DeviceTag");

                    var id = await _deviceCommunication.RefreshOnlineDatasetFromDeviceAsync(connection, refreshIds).ConfigureAwait(false);
                    // Raised with parameterValueChanged false, so this class's own
                    // HandleParameterChanged returns early for it. The values still reach the
                    // screen, because the response below carries them.
                    _eventAggregator.OnParameterChanged(id, DataSource.Device, parameterValueChanged: false);
                }
            }
            catch (Exception)
            {
                // Any failure in opening the connection or refreshing is only logged. The method
                // still returns a response, built from whatever values the online dataset
                // currently holds.
                _dtmComponent.Logger.LogVerbose(this, "Exception occured during processing of Init Request");
            }

            // CommunicationState is read after the connection has been disposed, so it reports the
            // state at that moment.
            return new InitObserveUiResponse
                       {
                           CommunicationState = _internalCommunication.CommunicationState,
                           IdentificationData = GetIdentificationData(),
                           ObserveData = GetObserveData()
                       };
        }

        /// <summary>
        /// Handlers are detached first, so no further updates are sent. The event is then set,
        /// which marks the handler as unregistered.
        /// </summary>
        public void Unregister()
        {
            UnregisterEventHandler();

            // Ends the cyclic update registration made in the constructor.
            _updateHandle.Dispose();
            _unregistered.Set();
        }

        /// <summary>
        /// Formats a scaled parameter as the scaled value with one decimal, a space, and the unit's
        /// constant text. The cast assumes the parameter is a ScaledIntOnlineParameter; any other
        /// type throws InvalidCastException.
        /// </summary>
        private static string GetScaledParameterValue(IParameterAccess parameterAccess, string parameterId, bool checkForEndOfRange)
        {
            var scaledParameter = (ScaledIntOnlineParameter)parameterAccess.GetParameter(parameterId);
            var scaledValue = scaledParameter.ScaledValue;
            var unitToken = scaledParameter.Unit;

            var valuePrefix = string.Empty;

            // Uses the raw Value, not the scaled one. For example, a raw 31792 or more gets "≥"
            // and a raw -31792 or less gets "≤" before the number.
            if (checkForEndOfRange)
            {
                var rawValue = scaledParameter.Value;
                if (rawValue >= MaxRawValue)
                {
                    valuePrefix = "≥";
                }
                else if (rawValue <= MinRawValue)
                {
                    valuePrefix = "≤";
                }
            }

            return $"{valuePrefix}{scaledValue:F1} {unitToken.ConstantValue}";
        }

        /// <summary>
        /// Shows the recorded maximum only if it reached the HighHigh level. Both sides are raw
        /// ints. For example, with a level of 1000, a max of 1000 is formatted, while a max of 999
        /// gives the not-available resource string.
        /// </summary>
        private static string GetScaledHighAlarmMax(IParameterAccess parameterAccess)
        {
            var highAlarmMax = (ScaledIntOnlineParameter)parameterAccess.GetParameter("LimitAlarmMaxValue");
            var highHighLimitAlarmLevel = parameterAccess.GetParameterValue<int>("HighHighLimitAlarmLevel");
            if (highAlarmMax.Value >= highHighLimitAlarmLevel)
            {
                return GetScaledParameterValue(parameterAccess, "LimitAlarmMaxValue", true);
            }

            return CmGuiResourceStrings.ObserveUi_ExtremumNotAvailable_Value;
        }

        /// <summary>
        /// Mirror of GetScaledHighAlarmMax. The minimum is shown only when its raw value is at or
        /// below the raw LowLow level; otherwise the not-available string is returned.
        /// </summary>
        private static string GetScaledLowAlarmMin(IParameterAccess parameterAccess)
        {
            var lowAlarmMin = (ScaledIntOnlineParameter)parameterAccess.GetParameter("LimitAlarmMinValue");
            var lowLowLimitAlarmLevel = parameterAccess.GetParameterValue<int>("LowLowLimitAlarmLevel");
            if (lowAlarmMin.Value <= lowLowLimitAlarmLevel)
            {
                return GetScaledParameterValue(parameterAccess, "LimitAlarmMinValue", true);
            }

            return CmGuiResourceStrings.ObserveUi_ExtremumNotAvailable_Value;
        }

        /// <summary>
        /// Converts the raw value with ScalingDependenciesCore.CalculateScaledPercentage and
        /// formats it with no decimals, so the result is rounded to a whole number with no unit.
        /// </summary>
        private static string GetScaledParameterValueInPercent(IParameterAccess parameterAccess, string parameterId, bool checkForEndOfRange)
        {
            var rawValue = ((ScaledIntOnlineParameter)parameterAccess.GetParameter(parameterId)).Value;

            var value = ScalingDependenciesCore.CalculateScaledPercentage(rawValue);

            var valuePrefix = string.Empty;

            // Here the prefix is added only when the raw value equals a limit exactly. For
            // example, 31792 gets "≥".
            if (checkForEndOfRange)
            {
                if (rawValue == MaxRawValue)
                {
                    valuePrefix = "≥";
                }
                else if (rawValue == MinRawValue)
                {
                    valuePrefix = "≤";
                }
            }

            return $"{valuePrefix}{value:F0}";
        }

        /// <summary>
        /// Builds the alarm summary from the four alarm flags, collected in the fixed order HH, H,
        /// L, LL.
        /// </summary>
        private static string GetAlarmsMainValue(IParameterAccess parameterAccess)
        {
            var isHighHighAlarmActive = parameterAccess.GetParameterValue<bool>("HighHighAlarmState");
            var isHighAlarmActive = parameterAccess.GetParameterValue<bool>("HighAlarmState");
            var isLowAlarmActive = parameterAccess.GetParameterValue<bool>("LowAlarmState");
            var isLowLowAlarmActive = parameterAccess.GetParameterValue<bool>("LowLowAlarmState");

            var alarmStates = new List<Tuple<string, string>>();

            if (isHighHighAlarmActive)
            {
                alarmStates.Add(new Tuple<string, string>("HIGH HIGH", "HH"));
            }

            if (isHighAlarmActive)
            {
                alarmStates.Add(new Tuple<string, string>("HIGH", "H"));
            }

            if (isLowAlarmActive)
            {
                alarmStates.Add(new Tuple<string, string>("LOW", "L"));
            }

            if (isLowLowAlarmActive)
            {
                alarmStates.Add(new Tuple<string, string>("LOW LOW", "LL"));
            }

            var numberOfAlarms = alarmStates.Count;
            // With no alarm active, the text is "OFF". With one, it is that alarm's long name,
            // such as "HIGH".
            if (numberOfAlarms == 0)
            {
                return "OFF";
            }

            if (numberOfAlarms == 1)
            {
                return alarmStates.Single().Item1;
            }

            // Two or more active alarms use the short codes joined with ", ". For example,
            // HighHigh and Low active give "HH, L".
            return alarmStates.JoinStrings(", ", tuple => tuple.Item2);
        }

        private static string GetMonitoringMainValue(IParameterAccess parameterAccess)
        {
            // Only the value 1 counts as on. Zero and every other value show the off label.
            var monitoringMainValue = parameterAccess.GetParameterValue<int>("ConnectedDeviceOperationState") == 1
                                          ? Enums.OperationStates_On_Label
                                          : Enums.OperationStates_Off_Label;

            // Upper-cased with invariant culture, so the casing does not depend on the UI culture.
            return monitoringMainValue.ToUpperInvariant();
        }

        private static string GetRelayOutputMainValue(IParameterAccess parameterAccess)
        {
            // Any true RelayStatus shows the energized resource text, and false shows the
            // de-energized text, both upper-cased.
            var relayOutputMainValue = parameterAccess.GetParameterValue<bool>("RelayStatus")
                                           ? CmGuiResourceStrings.Engerized
                                           : CmGuiResourceStrings.DeEngerized;

            return relayOutputMainValue.ToUpperInvariant();
        }

        /// <summary>
        /// The device reports operation time in whole hours. It is split into days and remaining
        /// hours for the resource format string.
        /// </summary>
        private static string GetMonitoringTimer(IParameterAccess parameterAccess)
        {
            var monitoringTimeValue = parameterAccess.GetParameterValue<uint>("ConnectedDeviceOperationTime");
            // For example, 50 hours gives Days 1 and Hours 2, and 23 hours gives Days 0 and Hours
            // 23.
            var monitoringTimeSpan = TimeSpan.FromHours(monitoringTimeValue);

            return string.Format(CmGuiResourceStrings.Diagnosis_OperationTime_FormatString, monitoringTimeSpan.Days, monitoringTimeSpan.Hours);
        }

        /// <summary>
        /// Must detach the same delegates that RegisterEventHandler attached. Otherwise the
        /// aggregator would keep calling a handler that has been unregistered.
        /// </summary>
        private void UnregisterEventHandler()
        {
            _eventAggregator.ParameterChanged -= HandleParameterChanged;
            _eventAggregator.ConnectionStateChanged -= HandleConnectionStateChanged;
        }

        private void RegisterEventHandler()
        {
            _eventAggregator.ParameterChanged += HandleParameterChanged;
            _eventAggregator.ConnectionStateChanged += HandleConnectionStateChanged;
        }

        /// <summary>
        /// The new state is sent to the screen first. On a long-time connection, this handler then
        /// checks the event without blocking the raising thread.
        /// </summary>
        private void HandleConnectionStateChanged(object sender, EventArgs e)
        {
            // Reads the state from the internal communication, not from the event arguments, so
            // the value sent is the current one.
            var newCommunicationState = _internalCommunication.CommunicationState;

            SendCommunicationStateUpdateToUi(newCommunicationState);

            if (newCommunicationState == CommunicationState.LongTimeConnected)
            {
                _unregistered.Wait(0);
            }
        }

        private void HandleParameterChanged(object sender, ParameterChangedEventArgs e)
        {
            // Ignores changes that did not come from the device or that report no value change,
            // including the one raised by HandleInitRequestAsync.
            if (e.DataSource != DataSource.Device || !e.ParameterValueChanged)
            {
                return;
            }

            // A null ChangedParameters list is treated as "everything changed", so both the
            // observe data and the identification data are resent.
            if (e.ChangedParameters == null || e.ChangedParameters.Intersect(ObserveParameterIds).Any())
            {
                SendObserveDataUpdateToUi();
            }

            // DeviceTag is not an observe parameter. A change of only DeviceTag therefore sends
            // just the identification update.
            if (e.ChangedParameters == null || e.ChangedParameters.Contains("DeviceTag"))
            {
                SendIdentificationDataUpdateToUi();
            }
        }

        /// <summary>
        /// Each update message fills only one of its parts (communication state, identification
        /// data, or observe data); the rest are left at their defaults.
        /// </summary>
        private void SendCommunicationStateUpdateToUi(CommunicationState newCommunicationState)
        {
            var updateEventMessage = new ObserveUpdateEventMessage
                                         {
                                             CommunicationState = newCommunicationState
                                         };

            _dtmComponent.Functions.SendUiFunctionEvent(updateEventMessage);
        }

        private void SendIdentificationDataUpdateToUi()
        {
            var identificationData = GetIdentificationData();

            var updateEventMessage = new ObserveUpdateEventMessage
                                         {
                                             IdentificationData = identificationData
                                         };

            _dtmComponent.Functions.SendUiFunctionEvent(updateEventMessage);
        }

        /// <summary>
        /// Identification data comes from the current online dataset through the identification
        /// service; the device is not contacted.
        /// </summary>
        private IdentificationData GetIdentificationData()
        {
            var parameterAccess = _onlineDataset.ParameterAccess;

            return _identificationDataService.GetIdentificationData(parameterAccess);
        }

        private void SendObserveDataUpdateToUi()
        {
            var observeData = GetObserveData();

            var updateEventMessage = new ObserveUpdateEventMessage
                                         {
                                             ObserveData = observeData
                                         };

            _dtmComponent.Functions.SendUiFunctionEvent(updateEventMessage);
        }

        /// <summary>
        /// Builds the complete observe snapshot from the values already in the online dataset. The
        /// device is not read here, so the values are only as fresh as the last refresh or cyclic
        /// update. AIValue is reported three ways: as a formatted string, as a percent, and as its
        /// scaled double.
        /// </summary>
        private ObserveData GetObserveData()
        {
            var parameterAccess = _onlineDataset.ParameterAccess;

            return new ObserveData
            {
                AnalogInputMainValue = GetScaledParameterValue(parameterAccess, "AIValue", true),
                AnalogInputOutOfRange = AnalogInputIsOutOfRange(parameterAccess),
                AnalogInputValue = parameterAccess.GetParameterProperty<double>("AIValue", CmPropertyIds.ScaledValue),
                AnalogInputRange = parameterAccess.GetParameterValue<int>("AIRange"),
                AnalogInputMeasuringMethod = (AIMeasuringMethods)parameterAccess.GetParameterValue<int>("AIMeasuringMethod"),
                AnalogInputState = GetAnalogInputState(parameterAccess),
                MonitoringMainValue = GetMonitoringMainValue(parameterAccess),
                AlarmsMainValue = GetAlarmsMainValue(parameterAccess),
                RelayOutputMainValue = GetRelayOutputMainValue(parameterAccess),
                AnalogOutputMainValue = GetScaledParameterValue(parameterAccess, "AOValue", false),
                AnalogInputInPercent = GetScaledParameterValueInPercent(parameterAccess, "AIValue", true),
                MonitoringStartsCount = parameterAccess.GetParameterValue<uint>("ConnectedDeviceStartsCount").ToString("D"),
                MonitoringTimer = GetMonitoringTimer(parameterAccess),
                AlarmsHighCount = $"{parameterAccess.GetParameterValue<uint>("HighLimitAlarmsCount").ToString("D")}/{parameterAccess.GetParameterValue<uint>("HighHighLimitAlarmsCount").ToString("D")}",
                AlarmsLowCount = $"{parameterAccess.GetParameterValue<uint>("LowLimitAlarmsCount").ToString("D")}/{parameterAccess.GetParameterValue<uint>("LowLowLimitAlarmsCount").ToString("D")}",
                AlarmsHighMax = GetScaledHighAlarmMax(parameterAccess),
                AlarmsLowMin = GetScaledLowAlarmMin(parameterAccess),
                AnalogOutputInPercent = GetScaledParameterValueInPercent(parameterAccess, "AOValue", false),
                DeviceMonitoringHysteresis = parameterAccess.GetParameterProperty<double>("AIThresholdHysteresis", CmPropertyIds.ScaledValue),
                DeviceMonitoringThreshold = parameterAccess.GetParameterProperty<double>("AIThresholdValue", CmPropertyIds.ScaledValue),
                DeviceMonitoringIsActive = parameterAccess.GetParameterValue<int>("ConnectedDeviceOperationState") == 1,
                AlarmsLowLowLimit = parameterAccess.GetParameterProperty<double>("LowLowLimitAlarmLevel", CmPropertyIds.ScaledValue),
                AlarmsLowLowHysteresis = parameterAccess.GetParameterProperty<double>("LowLowLimitAlarmHysteresis", CmPropertyIds.ScaledValue),
                AlarmsLowLowStatus = parameterAccess.GetParameterValue<bool>("LowLowAlarmState"),
                AlarmsLowLimit = parameterAccess.GetParameterProperty<double>("LowLimitAlarmLevel", CmPropertyIds.ScaledValue),
                AlarmsLowHysteresis = parameterAccess.GetParameterProperty<double>("LowLimitAlarmHysteresis", CmPropertyIds.ScaledValue),
                AlarmsLowStatus = parameterAccess.GetParameterValue<bool>("LowAlarmState"),
                AlarmsHighLimit = parameterAccess.GetParameterProperty<double>("HighLimitAlarmLevel", CmPropertyIds.ScaledValue),
                AlarmsHighHysteresis = parameterAccess.GetParameterProperty<double>("HighLimitAlarmHysteresis", CmPropertyIds.ScaledValue),
                AlarmsHighStatus = parameterAccess.GetParameterValue<bool>("HighAlarmState"),
                AlarmsHighHighLimit = parameterAccess.GetParameterProperty<double>("HighHighLimitAlarmLevel", CmPropertyIds.ScaledValue),
                AlarmsHighHighHysteresis = parameterAccess.GetParameterProperty<double>("HighHighLimitAlarmHysteresis", CmPropertyIds.ScaledValue),
                AlarmsHighHighStatus = parameterAccess.GetParameterValue<bool>("HighHighAlarmState"),
                RelayStatus = parameterAccess.GetParameterValue<bool>("RelayStatus"),
                RelayMode = (RelayModes)parameterAccess.GetParameterValue<int>("RelayMode"),
                HighHighLimitAlarmRelayEnable = parameterAccess.GetParameterValue<bool>("HighHighLimitAlarmRelayEnable"),
                HighLimitAlarmRelayEnable = parameterAccess.GetParameterValue<bool>("HighLimitAlarmRelayEnable"),
                LowLimitAlarmRelayEnable = parameterAccess.GetParameterValue<bool>("LowLimitAlarmRelayEnable"),
                LowLowLimitAlarmRelayEnable = parameterAccess.GetParameterValue<bool>("LowLowLimitAlarmRelayEnable"),
                AnalogOutputValue = parameterAccess.GetParameterProperty<double>("AOValue", CmPropertyIds.ScaledValue),
                AnalogOutputRange = parameterAccess.GetParameterValue<int>("AORange")
            };
        }

        /// <summary>
        /// Uses the same raw limits as the prefix logic. For example, 31792 or -31792 is out of
        /// range, and 31791 is not.
        /// </summary>
        private static bool AnalogInputIsOutOfRange(IParameterAccess parameterAccess)
        {
            var aiValue = parameterAccess.GetParameterValue<int>("AIValue");

            return aiValue >= MaxRawValue || aiValue <= MinRawValue;
        }

        /// <summary>
        /// The checks run in a fixed order, bit 7, then 0, then 2, then 1, and the first set bit
        /// wins.
        /// </summary>
        private string GetAnalogInputState(IParameterAccess parameterAccess)
        {
            var aiState = parameterAccess.GetParameterValue<uint>("AIState");

            // For example, a state of 0x85 (bits 7, 2 and 0) gives "Simulation Active", and 0x06
            // (bits 2 and 1) gives "Overcurrent". A state with none of these four bits set gives
            // "OK".
            if ((aiState & 1U << 7) != 0) return "Simulation Active";
            if ((aiState & 1U << 0) != 0) return "Underflow";
            if ((aiState & 1U << 2) != 0) return "Overcurrent";
            if ((aiState & 1U << 1) != 0) return "Overflow";
            return "OK";
        }
    }
}
