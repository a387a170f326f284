namespace Telsarel.Dtm.Act20cCM.Shared.Resources {
    using System;
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen hinzuzufügen oder zu entfernen, bearbeiten Sie die ResX-Datei und führen Sie ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class GeneratedResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal GeneratedResources() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telsarel.Dtm.Act20cCM.Shared.Resources.GeneratedResources", typeof(GeneratedResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenverwaltungssuchen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Selection of single channel measuring methods, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string AIMeasuringMethod_Description {
            get {
                return ResourceManager.GetString("AIMeasuringMethod_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Measuring Method ähnelt.
        /// </summary>
        public static string AIMeasuringMethod_Label {
            get {
                return ResourceManager.GetString("AIMeasuringMethod_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Selection of signal measuring ranges for analog input device DTMs ähnelt.
        /// </summary>
        public static string AIRange_Description {
            get {
                return ResourceManager.GetString("AIRange_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die AI Measuring Range (INT) ähnelt.
        /// </summary>
        public static string AIRange_Label {
            get {
                return ResourceManager.GetString("AIRange_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Activation of I/O simulation, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string AISimulationActive_Description {
            get {
                return ResourceManager.GetString("AISimulationActive_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Activate Simulation (BIT) ähnelt.
        /// </summary>
        public static string AISimulationActive_Label {
            get {
                return ResourceManager.GetString("AISimulationActive_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Define I/O simulation value, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string AISimulationValue_Description {
            get {
                return ResourceManager.GetString("AISimulationValue_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die AI Simulation Value (REAL) ähnelt.
        /// </summary>
        public static string AISimulationValue_Label {
            get {
                return ResourceManager.GetString("AISimulationValue_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Time duration for upper and lower threshold value alarms, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string AIThresholdHysteresis_Description {
            get {
                return ResourceManager.GetString("AIThresholdHysteresis_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Threshold Alarm Hysteresis (INT) ähnelt.
        /// </summary>
        public static string AIThresholdHysteresis_Label {
            get {
                return ResourceManager.GetString("AIThresholdHysteresis_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Threshold value for trip of alarms when exceeding or falling below the value, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string AIThresholdValue_Description {
            get {
                return ResourceManager.GetString("AIThresholdValue_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Threshold Alarm Level (REAL) ähnelt.
        /// </summary>
        public static string AIThresholdValue_Label {
            get {
                return ResourceManager.GetString("AIThresholdValue_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Selection of display options for process value, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string AIValue_Description {
            get {
                return ResourceManager.GetString("AIValue_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die AI Measured Value (REAL) ähnelt.
        /// </summary>
        public static string AIValue_Label {
            get {
                return ResourceManager.GetString("AIValue_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Behavior in fault case, specific to analog output device DTMs ähnelt.
        /// </summary>
        public static string AOFaultBehavior_Description {
            get {
                return ResourceManager.GetString("AOFaultBehavior_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die AO Fault Behavior (UINT16) ähnelt.
        /// </summary>
        public static string AOFaultBehavior_Label {
            get {
                return ResourceManager.GetString("AOFaultBehavior_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Selection of signal output ranges for analog output device DTMs ähnelt.
        /// </summary>
        public static string AORange_Description {
            get {
                return ResourceManager.GetString("AORange_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die AO Output Range (INT) ähnelt.
        /// </summary>
        public static string AORange_Label {
            get {
                return ResourceManager.GetString("AORange_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Activation of I/O simulation, specific to analog output device DTMs ähnelt.
        /// </summary>
        public static string AOSimulationActive_Description {
            get {
                return ResourceManager.GetString("AOSimulationActive_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Activate Simulation (BIT) ähnelt.
        /// </summary>
        public static string AOSimulationActive_Label {
            get {
                return ResourceManager.GetString("AOSimulationActive_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Define I/O simulation value, specific to analog output device DTMs ähnelt.
        /// </summary>
        public static string AOSimulationValue_Description {
            get {
                return ResourceManager.GetString("AOSimulationValue_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die AO Simulation Value (REAL) ähnelt.
        /// </summary>
        public static string AOSimulationValue_Label {
            get {
                return ResourceManager.GetString("AOSimulationValue_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Define substitute value output, x10 used for accuracy specific to analog output device DTMs ähnelt.
        /// </summary>
        public static string AOSubstituteValue_Description {
            get {
                return ResourceManager.GetString("AOSubstituteValue_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die AO Substitute Value (INT16(*10)) ähnelt.
        /// </summary>
        public static string AOSubstituteValue_Label {
            get {
                return ResourceManager.GetString("AOSubstituteValue_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Selection of display options for process value, x10 used for accuracy specific to analog output device DTMs ähnelt.
        /// </summary>
        public static string AOValue_Description {
            get {
                return ResourceManager.GetString("AOValue_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die AO Output Value (INT16(*10)) ähnelt.
        /// </summary>
        public static string AOValue_Label {
            get {
                return ResourceManager.GetString("AOValue_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Parameter hash ähnelt.
        /// </summary>
        public static string ApplicationParameterHash_Description {
            get {
                return ResourceManager.GetString("ApplicationParameterHash_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Parameter Hash ähnelt.
        /// </summary>
        public static string ApplicationParameterHash_Label {
            get {
                return ResourceManager.GetString("ApplicationParameterHash_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The current operating status of the interlocking relay ähnelt.
        /// </summary>
        public static string ConnectedDeviceOperationState_Description {
            get {
                return ResourceManager.GetString("ConnectedDeviceOperationState_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Operation status PD ähnelt.
        /// </summary>
        public static string ConnectedDeviceOperationState_Label {
            get {
                return ResourceManager.GetString("ConnectedDeviceOperationState_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Shows the total operating time since the device was switched on the first time with an increment of 1 [h] ähnelt.
        /// </summary>
        public static string ConnectedDeviceOperationTime_Description {
            get {
                return ResourceManager.GetString("ConnectedDeviceOperationTime_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Operation Time PD ähnelt.
        /// </summary>
        public static string ConnectedDeviceOperationTime_Label {
            get {
                return ResourceManager.GetString("ConnectedDeviceOperationTime_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Displays the number of module starts and with this continuous counts the total operating time (see operating time of the module). Any changes over the lifetime of the module will be recorded ähnelt.
        /// </summary>
        public static string ConnectedDeviceStartsCount_Description {
            get {
                return ResourceManager.GetString("ConnectedDeviceStartsCount_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Starts Counter PD ähnelt.
        /// </summary>
        public static string ConnectedDeviceStartsCount_Label {
            get {
                return ResourceManager.GetString("ConnectedDeviceStartsCount_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Interlocking relay Act20C-CM-Shared ähnelt.
        /// </summary>
        public static string DeviceDescription {
            get {
                return ResourceManager.GetString("DeviceDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Act20C-CM-Shared ähnelt.
        /// </summary>
        public static string DeviceName {
            get {
                return ResourceManager.GetString("DeviceName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Shows the total operating time since the device was switched on the first time with an increment of 1 [min] ähnelt.
        /// </summary>
        public static string DeviceOperationTime_Description {
            get {
                return ResourceManager.GetString("DeviceOperationTime_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Operation Time (UINT32) ähnelt.
        /// </summary>
        public static string DeviceOperationTime_Label {
            get {
                return ResourceManager.GetString("DeviceOperationTime_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Device tag / device GUID (UUID) ähnelt.
        /// </summary>
        public static string DeviceTag_Description {
            get {
                return ResourceManager.GetString("DeviceTag_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Device Tag ähnelt.
        /// </summary>
        public static string DeviceTag_Label {
            get {
                return ResourceManager.GetString("DeviceTag_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Device version number ähnelt.
        /// </summary>
        public static string DeviceVersionNumber_Description {
            get {
                return ResourceManager.GetString("DeviceVersionNumber_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Version ähnelt.
        /// </summary>
        public static string DeviceVersionNumber_Label {
            get {
                return ResourceManager.GetString("DeviceVersionNumber_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Shows the device hardware version number ähnelt.
        /// </summary>
        public static string HardwareVersion_Description {
            get {
                return ResourceManager.GetString("HardwareVersion_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hardware Version ähnelt.
        /// </summary>
        public static string HardwareVersion_Label {
            get {
                return ResourceManager.GetString("HardwareVersion_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Show current state about analog input trip of alarms when exceeding the value, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string HighAlarmState_Description {
            get {
                return ResourceManager.GetString("HighAlarmState_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die AI High Alarm State (BIT) ähnelt.
        /// </summary>
        public static string HighAlarmState_Label {
            get {
                return ResourceManager.GetString("HighAlarmState_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Show current state about analog input trip of alarms when high high exceeding the value, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string HighHighAlarmState_Description {
            get {
                return ResourceManager.GetString("HighHighAlarmState_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die AI High High Alarm State (BIT) ähnelt.
        /// </summary>
        public static string HighHighAlarmState_Label {
            get {
                return ResourceManager.GetString("HighHighAlarmState_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Shows the time for delaying alarms, which is already present, when falling below the high-high threshold value, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string HighHighLimitAlarmHysteresis_Description {
            get {
                return ResourceManager.GetString("HighHighLimitAlarmHysteresis_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Limit High High Alarm Hysteresis (INT) ähnelt.
        /// </summary>
        public static string HighHighLimitAlarmHysteresis_Label {
            get {
                return ResourceManager.GetString("HighHighLimitAlarmHysteresis_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Threshold value, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string HighHighLimitAlarmLevel_Description {
            get {
                return ResourceManager.GetString("HighHighLimitAlarmLevel_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Limit High High Alarm Level (INT) ähnelt.
        /// </summary>
        public static string HighHighLimitAlarmLevel_Label {
            get {
                return ResourceManager.GetString("HighHighLimitAlarmLevel_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Define the behavior at the end of trip of alarms, when falling below the low-low limit value, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string HighHighLimitAlarmOffDelay_Description {
            get {
                return ResourceManager.GetString("HighHighLimitAlarmOffDelay_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Limit High High Alarm Off Delay (BIT) ähnelt.
        /// </summary>
        public static string HighHighLimitAlarmOffDelay_Label {
            get {
                return ResourceManager.GetString("HighHighLimitAlarmOffDelay_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Shows the time for delaying alarms, which is already present, when exceeding the high-high threshold value, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string HighHighLimitAlarmOnDelay_Description {
            get {
                return ResourceManager.GetString("HighHighLimitAlarmOnDelay_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Limit High High Alarm On Delay (INT) ähnelt.
        /// </summary>
        public static string HighHighLimitAlarmOnDelay_Label {
            get {
                return ResourceManager.GetString("HighHighLimitAlarmOnDelay_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Enable behavior of device relay, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string HighHighLimitAlarmRelayEnable_Description {
            get {
                return ResourceManager.GetString("HighHighLimitAlarmRelayEnable_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Limit High High Alarm enable Relay (BIT) ähnelt.
        /// </summary>
        public static string HighHighLimitAlarmRelayEnable_Label {
            get {
                return ResourceManager.GetString("HighHighLimitAlarmRelayEnable_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Shows the number of high-high limit alarms that have occurred, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string HighHighLimitAlarmsCount_Description {
            get {
                return ResourceManager.GetString("HighHighLimitAlarmsCount_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Limit High High Alarms Count (UINT32) ähnelt.
        /// </summary>
        public static string HighHighLimitAlarmsCount_Label {
            get {
                return ResourceManager.GetString("HighHighLimitAlarmsCount_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Shows the time for delaying alarms, which is already present, when falling below the high threshold value, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string HighLimitAlarmHysteresis_Description {
            get {
                return ResourceManager.GetString("HighLimitAlarmHysteresis_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Limit High Alarm Hysteresis (UINT16) ähnelt.
        /// </summary>
        public static string HighLimitAlarmHysteresis_Label {
            get {
                return ResourceManager.GetString("HighLimitAlarmHysteresis_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Threshold value, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string HighLimitAlarmLevel_Description {
            get {
                return ResourceManager.GetString("HighLimitAlarmLevel_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Limit High Alarm Level (INT) ähnelt.
        /// </summary>
        public static string HighLimitAlarmLevel_Label {
            get {
                return ResourceManager.GetString("HighLimitAlarmLevel_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Define the behavior at the end of trip of alarms, when falling below the low-low limit value, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string HighLimitAlarmOffDelay_Description {
            get {
                return ResourceManager.GetString("HighLimitAlarmOffDelay_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Limit High Alarm Off Delay (BIT) ähnelt.
        /// </summary>
        public static string HighLimitAlarmOffDelay_Label {
            get {
                return ResourceManager.GetString("HighLimitAlarmOffDelay_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Shows the time for delaying alarms, which is already present, when exceeding the high threshold value, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string HighLimitAlarmOnDelay_Description {
            get {
                return ResourceManager.GetString("HighLimitAlarmOnDelay_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Limit High Alarm On Delay (UINT16) ähnelt.
        /// </summary>
        public static string HighLimitAlarmOnDelay_Label {
            get {
                return ResourceManager.GetString("HighLimitAlarmOnDelay_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Enable behavior of device relay, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string HighLimitAlarmRelayEnable_Description {
            get {
                return ResourceManager.GetString("HighLimitAlarmRelayEnable_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Limit High Alarm enable Relay (BIT) ähnelt.
        /// </summary>
        public static string HighLimitAlarmRelayEnable_Label {
            get {
                return ResourceManager.GetString("HighLimitAlarmRelayEnable_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Shows the number of high limit alarms that have occurred, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string HighLimitAlarmsCount_Description {
            get {
                return ResourceManager.GetString("HighLimitAlarmsCount_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Limit High Alarms Count (UINT32) ähnelt.
        /// </summary>
        public static string HighLimitAlarmsCount_Label {
            get {
                return ResourceManager.GetString("HighLimitAlarmsCount_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die High limit yellow LED ähnelt.
        /// </summary>
        public static string LimitAlarmMaxValue_Description {
            get {
                return ResourceManager.GetString("LimitAlarmMaxValue_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Limit Alarm Max Value ähnelt.
        /// </summary>
        public static string LimitAlarmMaxValue_Label {
            get {
                return ResourceManager.GetString("LimitAlarmMaxValue_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Low limit yellow LED ähnelt.
        /// </summary>
        public static string LimitAlarmMinValue_Description {
            get {
                return ResourceManager.GetString("LimitAlarmMinValue_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Limit Alarm Min Value ähnelt.
        /// </summary>
        public static string LimitAlarmMinValue_Label {
            get {
                return ResourceManager.GetString("LimitAlarmMinValue_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die  specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string LowAlarmState_Description {
            get {
                return ResourceManager.GetString("LowAlarmState_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die AI Low Alarm State (BIT) ähnelt.
        /// </summary>
        public static string LowAlarmState_Label {
            get {
                return ResourceManager.GetString("LowAlarmState_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Shows the time for delaying alarms, which is already present, when exceeding the low threshold value, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string LowLimitAlarmHysteresis_Description {
            get {
                return ResourceManager.GetString("LowLimitAlarmHysteresis_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Limit Low Alarm Hysteresis (UINT16) ähnelt.
        /// </summary>
        public static string LowLimitAlarmHysteresis_Label {
            get {
                return ResourceManager.GetString("LowLimitAlarmHysteresis_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Threshold value, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string LowLimitAlarmLevel_Description {
            get {
                return ResourceManager.GetString("LowLimitAlarmLevel_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Limit Low Alarm Level (INT) ähnelt.
        /// </summary>
        public static string LowLimitAlarmLevel_Label {
            get {
                return ResourceManager.GetString("LowLimitAlarmLevel_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Define the behavior at the end of trip of alarms, when falling below the low-low limit value, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string LowLimitAlarmOffDelay_Description {
            get {
                return ResourceManager.GetString("LowLimitAlarmOffDelay_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Limit Low Alarm Off Delay (BIT) ähnelt.
        /// </summary>
        public static string LowLimitAlarmOffDelay_Label {
            get {
                return ResourceManager.GetString("LowLimitAlarmOffDelay_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Shows the time for delaying alarms, which is already present, when falling below the low threshold value, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string LowLimitAlarmOnDelay_Description {
            get {
                return ResourceManager.GetString("LowLimitAlarmOnDelay_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Limit Low Alarm On Delay (INT) ähnelt.
        /// </summary>
        public static string LowLimitAlarmOnDelay_Label {
            get {
                return ResourceManager.GetString("LowLimitAlarmOnDelay_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Enable behavior of device relay, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string LowLimitAlarmRelayEnable_Description {
            get {
                return ResourceManager.GetString("LowLimitAlarmRelayEnable_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Limit Low Alarm enable Relay (BIT) ähnelt.
        /// </summary>
        public static string LowLimitAlarmRelayEnable_Label {
            get {
                return ResourceManager.GetString("LowLimitAlarmRelayEnable_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Shows the number of low limit alarms that have occurred, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string LowLimitAlarmsCount_Description {
            get {
                return ResourceManager.GetString("LowLimitAlarmsCount_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Limit Low Alarms Count (UINT32) ähnelt.
        /// </summary>
        public static string LowLimitAlarmsCount_Label {
            get {
                return ResourceManager.GetString("LowLimitAlarmsCount_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Show current state about analog input trip of alarms when low low exceeding the value, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string LowLowAlarmState_Description {
            get {
                return ResourceManager.GetString("LowLowAlarmState_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die AI Low Low Alarm State (BIT) ähnelt.
        /// </summary>
        public static string LowLowAlarmState_Label {
            get {
                return ResourceManager.GetString("LowLowAlarmState_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Shows the time for delaying alarms, which is already present, when falling below the low-low threshold value, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string LowLowLimitAlarmHysteresis_Description {
            get {
                return ResourceManager.GetString("LowLowLimitAlarmHysteresis_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Limit Low Low Alarm Hysteresis (INT) ähnelt.
        /// </summary>
        public static string LowLowLimitAlarmHysteresis_Label {
            get {
                return ResourceManager.GetString("LowLowLimitAlarmHysteresis_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Threshold value, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string LowLowLimitAlarmLevel_Description {
            get {
                return ResourceManager.GetString("LowLowLimitAlarmLevel_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Limit Low Low Alarm Level (UINT16) ähnelt.
        /// </summary>
        public static string LowLowLimitAlarmLevel_Label {
            get {
                return ResourceManager.GetString("LowLowLimitAlarmLevel_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Define the behavior at the end of trip of alarms, when falling below the low-low limit value, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string LowLowLimitAlarmOffDelay_Description {
            get {
                return ResourceManager.GetString("LowLowLimitAlarmOffDelay_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Limit Low Low Alarm Off Delay (BIT) ähnelt.
        /// </summary>
        public static string LowLowLimitAlarmOffDelay_Label {
            get {
                return ResourceManager.GetString("LowLowLimitAlarmOffDelay_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Shows the time for delaying alarms, which is already present, when exceeding the low-low threshold value, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string LowLowLimitAlarmOnDelay_Description {
            get {
                return ResourceManager.GetString("LowLowLimitAlarmOnDelay_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Limit Low Low Alarm On Delay (INT) ähnelt.
        /// </summary>
        public static string LowLowLimitAlarmOnDelay_Label {
            get {
                return ResourceManager.GetString("LowLowLimitAlarmOnDelay_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Enable behavior of device relay, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string LowLowLimitAlarmRelayEnable_Description {
            get {
                return ResourceManager.GetString("LowLowLimitAlarmRelayEnable_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Limit Low Low Alarm enable Relay (INT) ähnelt.
        /// </summary>
        public static string LowLowLimitAlarmRelayEnable_Label {
            get {
                return ResourceManager.GetString("LowLowLimitAlarmRelayEnable_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Shows the number of low-low limit alarms that have occurred, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string LowLowLimitAlarmsCount_Description {
            get {
                return ResourceManager.GetString("LowLowLimitAlarmsCount_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Limit Low Low Alarms Count (UINT32) ähnelt.
        /// </summary>
        public static string LowLowLimitAlarmsCount_Label {
            get {
                return ResourceManager.GetString("LowLowLimitAlarmsCount_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Address of the device within the system configuration ähnelt.
        /// </summary>
        public static string ModuleAddress_Description {
            get {
                return ResourceManager.GetString("ModuleAddress_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Module address ähnelt.
        /// </summary>
        public static string ModuleAddress_Label {
            get {
                return ResourceManager.GetString("ModuleAddress_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Global overview of status indicators, which record the device state for diagnostics purposes ähnelt.
        /// </summary>
        public static string NE107DeviceStatus_Description {
            get {
                return ResourceManager.GetString("NE107DeviceStatus_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Device status ähnelt.
        /// </summary>
        public static string NE107DeviceStatus_Label {
            get {
                return ResourceManager.GetString("NE107DeviceStatus_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Display of parameterization fault (parameter assignment error), specific to analog IO device DTMs ähnelt.
        /// </summary>
        public static string NE107PrimDiagSetup01OutOfRange_Description {
            get {
                return ResourceManager.GetString("NE107PrimDiagSetup01OutOfRange_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ID071 Setup 01 OutOfRange (NE107) ähnelt.
        /// </summary>
        public static string NE107PrimDiagSetup01OutOfRange_Label {
            get {
                return ResourceManager.GetString("NE107PrimDiagSetup01OutOfRange_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Setup01 for element 01 to 08, specific to analog IO device DTMs ähnelt.
        /// </summary>
        public static string NE107PrimDiagSetup01To08_Description {
            get {
                return ResourceManager.GetString("NE107PrimDiagSetup01To08_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ID071 Setup 01 08 (NE107) ähnelt.
        /// </summary>
        public static string NE107PrimDiagSetup01To08_Label {
            get {
                return ResourceManager.GetString("NE107PrimDiagSetup01To08_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Simulation is active at analog input, specific to analog input device DTMs ähnelt.
        /// </summary>
        public static string NE107PrimDiagSetup02SimulationActiveAtAI_Description {
            get {
                return ResourceManager.GetString("NE107PrimDiagSetup02SimulationActiveAtAI_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ID071 Setup 02 Simulation active at AI (NE107) ähnelt.
        /// </summary>
        public static string NE107PrimDiagSetup02SimulationActiveAtAI_Label {
            get {
                return ResourceManager.GetString("NE107PrimDiagSetup02SimulationActiveAtAI_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Simulation is active at analog output, specific to analog output device DTMs ähnelt.
        /// </summary>
        public static string NE107PrimDiagSetup03SimulationActiveAtAO_Description {
            get {
                return ResourceManager.GetString("NE107PrimDiagSetup03SimulationActiveAtAO_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ID071 Setup 03 Simulation active at AO (NE107) ähnelt.
        /// </summary>
        public static string NE107PrimDiagSetup03SimulationActiveAtAO_Label {
            get {
                return ResourceManager.GetString("NE107PrimDiagSetup03SimulationActiveAtAO_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Simulation is active at relay output, specific to relay output device DTMs ähnelt.
        /// </summary>
        public static string NE107PrimDiagSetup04SimulationActiveAtRelay_Description {
            get {
                return ResourceManager.GetString("NE107PrimDiagSetup04SimulationActiveAtRelay_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ID071 Setup 04 Simulation active at Relay (NE107) ähnelt.
        /// </summary>
        public static string NE107PrimDiagSetup04SimulationActiveAtRelay_Label {
            get {
                return ResourceManager.GetString("NE107PrimDiagSetup04SimulationActiveAtRelay_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Device-internal error, specific to analog IO device DTMs ähnelt.
        /// </summary>
        public static string NE107PrimDiagSetup05InternalError_Description {
            get {
                return ResourceManager.GetString("NE107PrimDiagSetup05InternalError_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ID071 Setup 05 InternalError (NE107) ähnelt.
        /// </summary>
        public static string NE107PrimDiagSetup05InternalError_Label {
            get {
                return ResourceManager.GetString("NE107PrimDiagSetup05InternalError_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Application faults occurred (including reading of a false or invalid parameter), specific to analog IO device DTMs ähnelt.
        /// </summary>
        public static string NE107PrimDiagSetup06BusCommDisturbed_Description {
            get {
                return ResourceManager.GetString("NE107PrimDiagSetup06BusCommDisturbed_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ID071 Setup 06 BusCommDisturbed (NE107) ähnelt.
        /// </summary>
        public static string NE107PrimDiagSetup06BusCommDisturbed_Label {
            get {
                return ResourceManager.GetString("NE107PrimDiagSetup06BusCommDisturbed_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Network topology changed, specific to analog IO device DTMs ähnelt.
        /// </summary>
        public static string NE107PrimDiagSetup07DipSwitchChanged_Description {
            get {
                return ResourceManager.GetString("NE107PrimDiagSetup07DipSwitchChanged_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ID071 Setup 07 DipSwitchChanged (NE107) ähnelt.
        /// </summary>
        public static string NE107PrimDiagSetup07DipSwitchChanged_Label {
            get {
                return ResourceManager.GetString("NE107PrimDiagSetup07DipSwitchChanged_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Order number ähnelt.
        /// </summary>
        public static string OrderNumber_Description {
            get {
                return ResourceManager.GetString("OrderNumber_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Order Number ähnelt.
        /// </summary>
        public static string OrderNumber_Label {
            get {
                return ResourceManager.GetString("OrderNumber_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Display options for process value ähnelt.
        /// </summary>
        public static string RelayMode_Description {
            get {
                return ResourceManager.GetString("RelayMode_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Value ähnelt.
        /// </summary>
        public static string RelayMode_Label {
            get {
                return ResourceManager.GetString("RelayMode_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Activate simulation ähnelt.
        /// </summary>
        public static string RelaySimulationActive_Description {
            get {
                return ResourceManager.GetString("RelaySimulationActive_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Simulation active ähnelt.
        /// </summary>
        public static string RelaySimulationActive_Label {
            get {
                return ResourceManager.GetString("RelaySimulationActive_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Define simulation value ähnelt.
        /// </summary>
        public static string RelaySimulationValue_Description {
            get {
                return ResourceManager.GetString("RelaySimulationValue_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Simulation Value ähnelt.
        /// </summary>
        public static string RelaySimulationValue_Label {
            get {
                return ResourceManager.GetString("RelaySimulationValue_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Displays the relay state ähnelt.
        /// </summary>
        public static string RelayStatus_Description {
            get {
                return ResourceManager.GetString("RelayStatus_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Shows the relay state ähnelt.
        /// </summary>
        public static string RelayStatus_Label {
            get {
                return ResourceManager.GetString("RelayStatus_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Serial number ähnelt.
        /// </summary>
        public static string SerialNumber_Description {
            get {
                return ResourceManager.GetString("SerialNumber_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Serial Number (UINT64) ähnelt.
        /// </summary>
        public static string SerialNumber_Label {
            get {
                return ResourceManager.GetString("SerialNumber_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Shows the device software version number ähnelt.
        /// </summary>
        public static string SoftwareVersion_Description {
            get {
                return ResourceManager.GetString("SoftwareVersion_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Software Version ähnelt.
        /// </summary>
        public static string SoftwareVersion_Label {
            get {
                return ResourceManager.GetString("SoftwareVersion_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Device transfer function between pull in delay and pull out delay ähnelt.
        /// </summary>
        public static string TransferFunction_Description {
            get {
                return ResourceManager.GetString("TransferFunction_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Transfer Function ähnelt.
        /// </summary>
        public static string TransferFunction_Label {
            get {
                return ResourceManager.GetString("TransferFunction_Label", resourceCulture);
            }
        }
    }
}
