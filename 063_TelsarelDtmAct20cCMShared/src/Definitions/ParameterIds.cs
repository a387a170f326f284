using System.CodeDom.Compiler;
namespace Telsarel.Dtm.Act20cCM.Shared.Definitions
{
    /// <summary>
    ///     Class containing all defined parameter ids.
    /// </summary>
    [GeneratedCode("T4", "x")]
    public static class ParameterIds
    {
        /// <summary>
        /// The value is sent by the device and is the hardware version of the device.
        /// </summary>
        public const string HardwareVersion = "HardwareVersion";

        /// <summary>
        /// The value is sent by the device and is the software version of the device.
        /// </summary>
        public const string SoftwareVersion = "SoftwareVersion";

        /// <summary>
        /// The value is sent by the device and is the module address of the device.
        /// </summary>
        public const string ModuleAddress = "ModuleAddress";

        /// <summary>
        /// The value is sent by the device and is read-only.
        /// </summary>
        public const string RestoreAllFactoryDefaultValues = "RestoreAllFactoryDefaultValues";

        /// <summary>
        /// The value is sent to the device and is the serial number of the device.
        /// </summary>
        public const string SerialNumber = "SerialNumber";

        /// <summary>
        /// The value is sent to the device and is the order number of the device.
        /// </summary>
        public const string OrderNumber = "OrderNumber";

        /// <summary>
        /// The value is sent to the device and is the version number of the device.
        /// </summary>
        public const string DeviceVersionNumber = "DeviceVersionNumber";

        /// <summary>
        /// The device tag number displayed in the device dtm and in hart packets when service over asset management is active.
        /// </summary>
        public const string DeviceTag = "DeviceTag";

        /// <summary>
        /// Operation time of the device in seconds.
        /// </summary>
        public const string DeviceOperationTime = "DeviceOperationTime";

        /// <summary>
        /// Device status according to NE107-4
        /// </summary>
        public const string NE107DeviceStatus = "NE107DeviceStatus";

        /// <summary>
        /// Primary Diagnosis Status Flag of Device "01OutOfRange".
        /// </summary>
        public const string NE107PrimDiagStatus01OutOfRange = "NE107PrimDiagStatus01OutOfRange";

        /// <summary>
        /// Primary Diagnosis Status Flag of AI Simulation.
        /// </summary>
        public const string NE107PrimDiagStatus02SimulationActiveAtAI = "NE107PrimDiagStatus02SimulationActiveAtAI";

        /// <summary>
        /// Primary Diagnosis Status Flag of AO Simulation.
        /// </summary>
        public const string NE107PrimDiagStatus03SimulationActiveAtAO = "NE107PrimDiagStatus03SimulationActiveAtAO";

        /// <summary>
        /// Primary Diagnosis Status Flag of Relay Simulation.
        /// </summary>
        public const string NE107PrimDiagStatus04SimulationActiveAtRelay = "NE107PrimDiagStatus04SimulationActiveAtRelay";

        /// <summary>
        /// Primary Diagnosis Status Flag of Device software error.
        /// </summary>
        public const string NE107PrimDiagStatus05InternalError = "NE107PrimDiagStatus05InternalError";

        /// <summary>
        /// Primary Diagnosis Status Flag of communication error.
        /// </summary>
        public const string NE107PrimDiagStatus06BusCommDisturbed = "NE107PrimDiagStatus06BusCommDisturbed";

        /// <summary>
        /// Primary Diagnosis Status Flag of DIP Switch change
        /// </summary>
        public const string NE107PrimDiagStatus07DipSwitchChanged = "NE107PrimDiagStatus07DipSwitchChanged";

        /// <summary>
        /// Primary Diagnosis Status Flags of Device "08FactoryReset".
        /// </summary>
        public const string NE107PrimDiagStatus01To08 = "NE107PrimDiagStatus01To08";

        /// <summary>
        /// Primary Diagnosis Setup Flag of Device "01OutOfRange".
        /// </summary>
        public const string NE107PrimDiagSetup01OutOfRange = "NE107PrimDiagSetup01OutOfRange";

        /// <summary>
        /// Primary Diagnosis Setup Flag Simulation
        /// </summary>
        public const string NE107PrimDiagSetup02SimulationActiveAtAI = "NE107PrimDiagSetup02SimulationActiveAtAI";

        /// <summary>
        /// Primary Diagnosis Setup Flag AO Simulation
        /// </summary>
        public const string NE107PrimDiagSetup03SimulationActiveAtAO = "NE107PrimDiagSetup03SimulationActiveAtAO";

        /// <summary>
        /// Primary Diagnosis Setup Flag Simulation
        /// </summary>
        public const string NE107PrimDiagSetup04SimulationActiveAtRelay = "NE107PrimDiagSetup04SimulationActiveAtRelay";

        /// <summary>
        /// Primary Diagnosis Setup Flag of Device software error.
        /// </summary>
        public const string NE107PrimDiagSetup05InternalError = "NE107PrimDiagSetup05InternalError";

        /// <summary>
        /// Primary Diagnosis Setup Flag of communication error.
        /// </summary>
        public const string NE107PrimDiagSetup06BusCommDisturbed = "NE107PrimDiagSetup06BusCommDisturbed";

        /// <summary>
        /// Primary Diagnosis Setup Flag of DIP Switch change.
        /// </summary>
        public const string NE107PrimDiagSetup07DipSwitchChanged = "NE107PrimDiagSetup07DipSwitchChanged";

        /// <summary>
        /// Primary Diagnosis Setup Flag of Device "08FactoryReset".
        /// </summary>
        public const string NE107PrimDiagSetup01To08 = "NE107PrimDiagSetup01To08";

        /// <summary>
        /// The alarm state flags.
        /// </summary>
        public const string AlarmAndRelayStatus = "AlarmAndRelayStatus";

        /// <summary>
        /// Factory reset all condition monitoring flags to restore all factory default values for the device.
        /// </summary>
        public const string ConditionMonitoringResets = "ConditionMonitoringResets";

        /// <summary>
        /// AI current value in selected range.
        /// </summary>
        public const string AIValue = "AIValue";

        /// <summary>
        /// AI measuring value valid state.
        /// </summary>
        public const string AIState = "AIState";

        /// <summary>
        /// AI measuring range param.
        /// </summary>
        public const string AIRange = "AIRange";

        /// <summary>
        /// AI measuring method param.
        /// </summary>
        public const string AIMeasuringMethod = "AIMeasuringMethod";

        /// <summary>
        /// If AISimulationValue should be used for SW processing.
        /// </summary>
        public const string AISimulationActive = "AISimulationActive";

        /// <summary>
        /// AI simulation value to be used for SW processing instead of AIValue, only if AISimulationActive is set..
        /// </summary>
        public const string AISimulationValue = "AISimulationValue";

        /// <summary>
        /// The current relay status.
        /// </summary>
        public const string RelayStatus = "RelayStatus";

        /// <summary>
        /// If relay state use value defined by the Relay Simulation Value
        /// </summary>
        public const string RelaySimulationActive = "RelaySimulationActive";

        /// <summary>
        /// The status for the relay simulation.
        /// </summary>
        public const string RelaySimulationValue = "RelaySimulationValue";

        /// <summary>
        /// The mode of the relay contacts.
        /// </summary>
        public const string RelayMode = "RelayMode";

        /// <summary>
        /// The value of the analog output.
        /// </summary>
        public const string AOValue = "AOValue";

        /// <summary>
        /// The fault behaviour of the AO.
        /// </summary>
        public const string AOFaultBehavior = "AOFaultBehavior";

        /// <summary>
        /// The value of the analog output on device fault.
        /// </summary>
        public const string AOSubstituteValue = "AOSubstituteValue";

        /// <summary>
        /// The range of the analog output.
        /// </summary>
        public const string AORange = "AORange";

        /// <summary>
        /// If AO using AOSimulationValue value for SW processing
        /// </summary>
        public const string AOSimulationActive = "AOSimulationActive";

        /// <summary>
        /// SimulationValue to be used for SW processing instead of AOValue, only if AOSimulationActive is true..
        /// </summary>
        public const string AOSimulationValue = "AOSimulationValue";

        /// <summary>
        /// The transfer function of AICurrent -> AOSignal
        /// </summary>
        public const string TransferFunction = "TransferFunction";

        /// <summary>
        /// The high high alarm state.
        /// </summary>
        public const string HighHighAlarmState = "HighHighAlarmState";

        /// <summary>
        /// Number of high high limit alarms (since power on or reset).
        /// </summary>
        public const string HighHighLimitAlarmsCount = "HighHighLimitAlarmsCount";

        /// <summary>
        /// The maximum value of the high limit alarm. The minimum value is defined by the low limit alarm.
        /// </summary>
        public const string LimitAlarmMaxValue = "LimitAlarmMaxValue";

        /// <summary>
        /// The value of the high high limit alarm level.
        /// </summary>
        public const string HighHighLimitAlarmLevel = "HighHighLimitAlarmLevel";

        /// <summary>
        /// The hysteresis of the high high limit alarm. This ensures reliable alarm detection at high fluctuation of the measured value. 
        /// </summary>
        public const string HighHighLimitAlarmHysteresis = "HighHighLimitAlarmHysteresis";

        /// <summary>
        /// The on delay of the high high limit alarm.
        /// </summary>
        public const string HighHighLimitAlarmOnDelay = "HighHighLimitAlarmOnDelay";

        /// <summary>
        /// The off delay of the high high limit alarm.
        /// </summary>
        public const string HighHighLimitAlarmOffDelay = "HighHighLimitAlarmOffDelay";

        /// <summary>
        /// Shows whether the high high limit alarm is assigned to a relay or not.
        /// </summary>
        public const string HighHighLimitAlarmRelayEnable = "HighHighLimitAlarmRelayEnable";

        /// <summary>
        /// The high alarm state.
        /// </summary>
        public const string HighAlarmState = "HighAlarmState";

        /// <summary>
        /// Number of high limit alarms.
        /// </summary>
        public const string HighLimitAlarmsCount = "HighLimitAlarmsCount";

        /// <summary>
        /// The value of the high limit alarm level.
        /// </summary>
        public const string HighLimitAlarmLevel = "HighLimitAlarmLevel";

        /// <summary>
        /// The hysteresis of the high limit alarm. This ensures reliable alarm detection at high fluctuation of the measured value.
        /// </summary>
        public const string HighLimitAlarmHysteresis = "HighLimitAlarmHysteresis";

        /// <summary>
        /// The on delay of the high limit alarm.
        /// </summary>
        public const string HighLimitAlarmOnDelay = "HighLimitAlarmOnDelay";

        /// <summary>
        /// The off delay of the high limit alarm.
        /// </summary>
        public const string HighLimitAlarmOffDelay = "HighLimitAlarmOffDelay";

        /// <summary>
        /// Shows whether the high limit alarm is assigned to a relay or not.
        /// </summary>
        public const string HighLimitAlarmRelayEnable = "HighLimitAlarmRelayEnable";

        /// <summary>
        /// The low alarm state.
        /// </summary>
        public const string LowAlarmState = "LowAlarmState";

        /// <summary>
        /// Number of low limit alarms (since power on or reset).
        /// </summary>
        public const string LowLimitAlarmsCount = "LowLimitAlarmsCount";

        /// <summary>
        /// The value of the low limit alarm level.
        /// </summary>
        public const string LowLimitAlarmLevel = "LowLimitAlarmLevel";

        /// <summary>
        /// The hysteresis of the low limit alarm. This ensures reliable alarm detection at high fluctuation of the measured value.
        /// </summary>
        public const string LowLimitAlarmHysteresis = "LowLimitAlarmHysteresis";

        /// <summary>
        /// The on delay of the low limit alarm.
        /// </summary>
        public const string LowLimitAlarmOnDelay = "LowLimitAlarmOnDelay";

        /// <summary>
        /// The off delay of the low limit alarm.
        /// </summary>
        public const string LowLimitAlarmOffDelay = "LowLimitAlarmOffDelay";

        /// <summary>
        /// Shows whether the low limit alarm is assigned to a relay or not.
        /// </summary>
        public const string LowLimitAlarmRelayEnable = "LowLimitAlarmRelayEnable";

        /// <summary>
        /// The low low alarm state.
        /// </summary>
        public const string LowLowAlarmState = "LowLowAlarmState";

        /// <summary>
        /// Number of low low limit alarms (since power on or reset).
        /// </summary>
        public const string LowLowLimitAlarmsCount = "LowLowLimitAlarmsCount";

        /// <summary>
        /// The minimum value of the low limit alarm. The maximum value is defined by the high limit alarm.
        /// </summary>
        public const string LimitAlarmMinValue = "LimitAlarmMinValue";

        /// <summary>
        /// Low low limit alarm level.
        /// </summary>
        public const string LowLowLimitAlarmLevel = "LowLowLimitAlarmLevel";

        /// <summary>
        /// The hysteresis of the low low limit alarm. This ensures reliable alarm detection at high fluctuation of the measured value.
        /// </summary>
        public const string LowLowLimitAlarmHysteresis = "LowLowLimitAlarmHysteresis";

        /// <summary>
        /// The on delay of the low low limit alarm.
        /// </summary>
        public const string LowLowLimitAlarmOnDelay = "LowLowLimitAlarmOnDelay";

        /// <summary>
        /// The off delay of the low low limit alarm.
        /// </summary>
        public const string LowLowLimitAlarmOffDelay = "LowLowLimitAlarmOffDelay";

        /// <summary>
        /// Shows whether the low low limit alarm is assigned to a relay or not.
        /// </summary>
        public const string LowLowLimitAlarmRelayEnable = "LowLowLimitAlarmRelayEnable";

        /// <summary>
        /// The connected device operation state.
        /// </summary>
        public const string ConnectedDeviceOperationState = "ConnectedDeviceOperationState";

        /// <summary>
        /// The connected device operation time.
        /// </summary>
        public const string ConnectedDeviceOperationTime = "ConnectedDeviceOperationTime";

        /// <summary>
        /// The connected device starts count.
        /// </summary>
        public const string ConnectedDeviceStartsCount = "ConnectedDeviceStartsCount";

        /// <summary>
        /// The element defines the threshold of the switch-on sensitivity of the condition monitoring. 
        /// The value of the current counter is incremented by 1/5/10 cycles below the current-dependent threshold value.
        /// </summary>
        public const string AIThresholdValue = "AIThresholdValue";

        /// <summary>
        /// The element defines the hysteresis current for the switch-off sensitivity. 
        /// </summary>
        public const string AIThresholdHysteresis = "AIThresholdHysteresis";

        /// <summary>
        /// The value is sent by the device and is the communication parameter hash of the device.
        /// </summary>
        public const string CommunicationParameterHash = "CommunicationParameterHash";

        /// <summary>
        /// The value is sent by the device and is the application parameter hash of the device.
        /// </summary>
        public const string ApplicationParameterHash = "ApplicationParameterHash";

        /// <summary>
        /// Sets the device to locked mode (no changes allowed)
        /// </summary>
        public const string LockDevice = "LockDevice";

    }
}
