using Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations;
using System.Runtime.Serialization;

namespace Telsarel.Dtm.Act20cCM.Shared.Messages
{
    /// <summary>
    /// Represents the parameter data to be displayed on UI.
    /// </summary>
    [DataContract]
    public class ObserveData
    {
        /// <summary>
        /// Gets or sets the analog input main value.
        /// </summary>
        [DataMember]
        public string AnalogInputMainValue { get; set; }

        /// <summary>
        /// Gets or sets the analog input value.
        /// </summary>
        [DataMember]
        public double AnalogInputValue { get; set; }

        /// <summary>
        /// Gets or sets the analog input range.
        /// </summary>
        [DataMember]
        public int AnalogInputRange { get; set; }

        /// <summary>
        /// Gets or sets the analog input measuring method.
        /// </summary>
        [DataMember]
        public AIMeasuringMethods AnalogInputMeasuringMethod { get; set; }

        /// <summary>
        /// Gets or sets the monitoring main value.
        /// </summary>
        [DataMember]
        public string MonitoringMainValue { get; set; }

        /// <summary>
        /// Gets or sets the alarms main value.
        /// </summary>
        [DataMember]
        public string AlarmsMainValue { get; set; }

        /// <summary>
        /// Gets or sets the relay output main value.
        /// </summary>
        [DataMember]
        public string RelayOutputMainValue { get; set; }

        /// <summary>
        /// Gets or sets the analog output main value.
        /// </summary>
        [DataMember]
        public string AnalogOutputMainValue { get; set; }

        /// <summary>
        /// Gets or sets the analog input in percent.
        /// </summary>
        [DataMember]
        public string AnalogInputInPercent { get; set; }

        /// <summary>
        /// Gets or sets the monitoring starts count.
        /// </summary>
        [DataMember]
        public string MonitoringStartsCount { get; set; }

        /// <summary>
        /// Gets or sets the monitoring timer.
        /// </summary>
        [DataMember]
        public string MonitoringTimer { get; set; }

        /// <summary>
        /// Gets or sets the alarms high count.
        /// </summary>
        [DataMember]
        public string AlarmsHighCount { get; set; }

        /// <summary>
        /// Gets or sets the alarms low count.
        /// </summary>
        [DataMember]
        public string AlarmsLowCount { get; set; }

        /// <summary>
        /// Gets or sets the alarms high max.
        /// </summary>
        [DataMember]
        public string AlarmsHighMax { get; set; }

        /// <summary>
        /// Gets or sets the alarms low min.
        /// </summary>
        [DataMember]
        public string AlarmsLowMin { get; set; }
        /// <summary>
        /// Gets or sets the analog output in percent.
        /// </summary>
        [DataMember]
        public string AnalogOutputInPercent { get; set; }

        /// <summary>
        /// Gets or sets the analog input state.
        /// </summary>
        [DataMember]
        public string AnalogInputState { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the the device monitoring enable is active.
        /// </summary>
        [DataMember]
        public bool DeviceMonitoringIsActive { get; set; }

        /// <summary>
        /// Gets or sets the device monitoring hysteresis in percent.
        /// </summary>
        [DataMember]
        public double DeviceMonitoringHysteresis { get; set; }

        /// <summary>
        /// Gets or sets the device monitoring threshold in percent.
        /// </summary>
        [DataMember]
        public double DeviceMonitoringThreshold { get; set; }

        /// <summary>
        /// Gets or sets the alarms low low limit.
        /// </summary>
        [DataMember]
        public double AlarmsLowLowLimit { get; set; }

        /// <summary>
        /// Gets or sets the alarms low low hysteresis.
        /// </summary>
        [DataMember]
        public double AlarmsLowLowHysteresis { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the the alarms low low status is active.
        /// </summary>
        [DataMember]
        public bool AlarmsLowLowStatus { get; set; }

        /// <summary>
        /// Gets or sets the alarms high high limit.
        /// </summary>
        [DataMember]
        public double AlarmsHighHighLimit { get; set; }

        /// <summary>
        /// Gets or sets the alarms high high hysteresis.
        /// </summary>
        [DataMember]
        public double AlarmsHighHighHysteresis { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the the alarms high high status is active.
        /// </summary>
        [DataMember]
        public bool AlarmsHighHighStatus { get; set; }

        /// <summary>
        /// Gets or sets the alarms low limit.
        /// </summary>
        [DataMember]
        public double AlarmsLowLimit { get; set; }

        /// <summary>
        /// Gets or sets the alarms low hysteresis.
        /// </summary>
        [DataMember]
        public double AlarmsLowHysteresis { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the the alarms low status is active.
        /// </summary>
        [DataMember]
        public bool AlarmsLowStatus { get; set; }

        /// <summary>
        /// Gets or sets the alarms high limit.
        /// </summary>
        [DataMember]
        public double AlarmsHighLimit { get; set; }

        /// <summary>
        /// Gets or sets the alarms high hysteresis.
        /// </summary>
        [DataMember]
        public double AlarmsHighHysteresis { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the the alarms high status is active.
        /// </summary>
        [DataMember]
        public bool AlarmsHighStatus { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the the relay status is active.
        /// </summary>
        [DataMember]
        public bool RelayStatus { get; set; }

        /// <summary>
        /// Gets or sets the relay mode.
        /// </summary>
        [DataMember]
        public RelayModes RelayMode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the the high high limit alarm relay enable is active.
        /// </summary>
        [DataMember]
        public bool HighHighLimitAlarmRelayEnable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the the high limit alarm relay enable is active.
        /// </summary>
        [DataMember]
        public bool HighLimitAlarmRelayEnable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the the low limit alarm relay enable is active.
        /// </summary>
        [DataMember]
        public bool LowLimitAlarmRelayEnable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the the low low limit alarm relay enable is active.
        /// </summary>
        [DataMember]
        public bool LowLowLimitAlarmRelayEnable { get; set; }

        /// <summary>
        /// Gets or sets the analog output value.
        /// </summary>
        [DataMember]
        public double AnalogOutputValue { get; set; }

        /// <summary>
        /// Gets or sets the analog output range.
        /// </summary>
        [DataMember]
        public int AnalogOutputRange { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the the analog input out of range is active.
        /// </summary>
        [DataMember]
        public bool AnalogInputOutOfRange { get; set; }
    }
}
