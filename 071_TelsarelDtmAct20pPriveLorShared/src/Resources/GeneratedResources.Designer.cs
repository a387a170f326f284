namespace Telsarel.Dtm.Act20pPriveLor.Shared.Resources {
    using System;
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der Option /str erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class GeneratedResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal GeneratedResources() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telsarel.Dtm.Act20pPriveLor.Shared.Resources.GeneratedResources", typeof(GeneratedResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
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
        ///   Sucht eine lokalisierte Zeichenfolge, die In case of a burnout the input signal becomes that
        ///value ähnelt.
        /// </summary>
        public static string AlarmBurnoutAction_Description {
            get {
                return ResourceManager.GetString("AlarmBurnoutAction_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Burnout Action ähnelt.
        /// </summary>
        public static string AlarmBurnoutAction_Label {
            get {
                return ResourceManager.GetString("AlarmBurnoutAction_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alarms are based on absolute limits ähnelt.
        /// </summary>
        public static string AlarmHigh_Description {
            get {
                return ResourceManager.GetString("AlarmHigh_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alarm High ähnelt.
        /// </summary>
        public static string AlarmHigh_Label {
            get {
                return ResourceManager.GetString("AlarmHigh_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Using the hysteresis function the return limit is added  ähnelt.
        /// </summary>
        public static string AlarmHysteresis_Description {
            get {
                return ResourceManager.GetString("AlarmHysteresis_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hysteresis ähnelt.
        /// </summary>
        public static string AlarmHysteresis_Label {
            get {
                return ResourceManager.GetString("AlarmHysteresis_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alarms are based on absolute limits ähnelt.
        /// </summary>
        public static string AlarmLow_Description {
            get {
                return ResourceManager.GetString("AlarmLow_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alarm Low ähnelt.
        /// </summary>
        public static string AlarmLow_Label {
            get {
                return ResourceManager.GetString("AlarmLow_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Process alarm outputs may be energised ähnelt.
        /// </summary>
        public static string AlarmOutputType_Description {
            get {
                return ResourceManager.GetString("AlarmOutputType_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Energisation ähnelt.
        /// </summary>
        public static string AlarmOutputType_Label {
            get {
                return ResourceManager.GetString("AlarmOutputType_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Time delay between removal of trip/alarm condition
        ///and release of trip/alarm outputs ähnelt.
        /// </summary>
        public static string AlarmResetDelay_Description {
            get {
                return ResourceManager.GetString("AlarmResetDelay_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Delayed reset ähnelt.
        /// </summary>
        public static string AlarmResetDelay_Label {
            get {
                return ResourceManager.GetString("AlarmResetDelay_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alarms for the input signal ähnelt.
        /// </summary>
        public static string AlarmStatus_Description {
            get {
                return ResourceManager.GetString("AlarmStatus_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alarm status ähnelt.
        /// </summary>
        public static string AlarmStatus_Label {
            get {
                return ResourceManager.GetString("AlarmStatus_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die If the deviation exceeds the alarm value the alarm is tripped  ähnelt.
        /// </summary>
        public static string AlarmTrip_Description {
            get {
                return ResourceManager.GetString("AlarmTrip_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Trip ähnelt.
        /// </summary>
        public static string AlarmTrip_Label {
            get {
                return ResourceManager.GetString("AlarmTrip_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Time delay between exceeding the alarm value and tripping of the
        ///alarm ähnelt.
        /// </summary>
        public static string AlarmTripDelay_Description {
            get {
                return ResourceManager.GetString("AlarmTripDelay_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Delayed trip ähnelt.
        /// </summary>
        public static string AlarmTripDelay_Label {
            get {
                return ResourceManager.GetString("AlarmTripDelay_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The output signal only deviates after a level change ist
        ///greater than the specified value ähnelt.
        /// </summary>
        public static string AlarmType_Description {
            get {
                return ResourceManager.GetString("AlarmType_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alarm type ähnelt.
        /// </summary>
        public static string AlarmType_Label {
            get {
                return ResourceManager.GetString("AlarmType_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Window alarm: The output signal deviates within a specified
        ///voltage range for
        ///longer than the specified
        ///delay ähnelt.
        /// </summary>
        public static string AlarmWindow_Description {
            get {
                return ResourceManager.GetString("AlarmWindow_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Window ähnelt.
        /// </summary>
        public static string AlarmWindow_Label {
            get {
                return ResourceManager.GetString("AlarmWindow_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The action when input of burnout ähnelt.
        /// </summary>
        public static string BurnOutAction_Description {
            get {
                return ResourceManager.GetString("BurnOutAction_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Burnout action ähnelt.
        /// </summary>
        public static string BurnOutAction_Label {
            get {
                return ResourceManager.GetString("BurnOutAction_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die This key is necessary to write a new calibration to the device.
        ///Decalibration may cause unsatisfying
        ///measurement results.
        ///( 0 = open ) ähnelt.
        /// </summary>
        public static string CalibrationPassword_Description {
            get {
                return ResourceManager.GetString("CalibrationPassword_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Calibration password ähnelt.
        /// </summary>
        public static string CalibrationPassword_Label {
            get {
                return ResourceManager.GetString("CalibrationPassword_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die current value of sensor cold junction compensation ähnelt.
        /// </summary>
        public static string CJCTemperature_Description {
            get {
                return ResourceManager.GetString("CJCTemperature_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Cold junction compensation ähnelt.
        /// </summary>
        public static string CJCTemperature_Label {
            get {
                return ResourceManager.GetString("CJCTemperature_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die In view of the unit type ähnelt.
        /// </summary>
        public static string CJCTemperatureUnit_Description {
            get {
                return ResourceManager.GetString("CJCTemperatureUnit_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unit ähnelt.
        /// </summary>
        public static string CJCTemperatureUnit_Label {
            get {
                return ResourceManager.GetString("CJCTemperatureUnit_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die This key is necessary to change the configuration.
        ///(0 = open) ähnelt.
        /// </summary>
        public static string ConfigurationPassword_Description {
            get {
                return ResourceManager.GetString("ConfigurationPassword_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Configuration password ähnelt.
        /// </summary>
        public static string ConfigurationPassword_Label {
            get {
                return ResourceManager.GetString("ConfigurationPassword_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name of the last place of configuration ähnelt.
        /// </summary>
        public static string ConfiguredBy_Description {
            get {
                return ResourceManager.GetString("ConfiguredBy_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Configured by ähnelt.
        /// </summary>
        public static string ConfiguredBy_Label {
            get {
                return ResourceManager.GetString("ConfiguredBy_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Due to parallel connection, an additional filtering is necessary ähnelt.
        /// </summary>
        public static string DampingFactor_Description {
            get {
                return ResourceManager.GetString("DampingFactor_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Damping factor ähnelt.
        /// </summary>
        public static string DampingFactor_Label {
            get {
                return ResourceManager.GetString("DampingFactor_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die analog-digital converter divisor ähnelt.
        /// </summary>
        public static string DecimationADC_Description {
            get {
                return ResourceManager.GetString("DecimationADC_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Decimation ADC ähnelt.
        /// </summary>
        public static string DecimationADC_Label {
            get {
                return ResourceManager.GetString("DecimationADC_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die act20p_privelor Analog_Input ähnelt.
        /// </summary>
        public static string DeviceDescription {
            get {
                return ResourceManager.GetString("DeviceDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dtm act20p_privelor ähnelt.
        /// </summary>
        public static string DeviceName {
            get {
                return ResourceManager.GetString("DeviceName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge für die Beschreibung des Gerätetags.
        /// </summary>
        public static string DeviceTag_Description {
            get {
                return ResourceManager.GetString("DeviceTag_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Device tag ähnelt.
        /// </summary>
        public static string DeviceTag_Label {
            get {
                return ResourceManager.GetString("DeviceTag_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Displayed unit for process values ähnelt.
        /// </summary>
        public static string EngineeringUnit_Description {
            get {
                return ResourceManager.GetString("EngineeringUnit_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Engineering unit ähnelt.
        /// </summary>
        public static string EngineeringUnit_Label {
            get {
                return ResourceManager.GetString("EngineeringUnit_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die This key is necessary for the calibration at the manufacturers ähnelt.
        /// </summary>
        public static string FactoryPassword_Description {
            get {
                return ResourceManager.GetString("FactoryPassword_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Factory password ähnelt.
        /// </summary>
        public static string FactoryPassword_Label {
            get {
                return ResourceManager.GetString("FactoryPassword_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hardware revision of the device ähnelt.
        /// </summary>
        public static string HardwareRevision_Description {
            get {
                return ResourceManager.GetString("HardwareRevision_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hardware rev. ähnelt.
        /// </summary>
        public static string HardwareRevision_Label {
            get {
                return ResourceManager.GetString("HardwareRevision_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Initials of the last place of configuration ähnelt.
        /// </summary>
        public static string Initials_Description {
            get {
                return ResourceManager.GetString("Initials_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Operator ähnelt.
        /// </summary>
        public static string Initials_Label {
            get {
                return ResourceManager.GetString("Initials_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Input value source for input calibration ähnelt.
        /// </summary>
        public static string InputCalibrationSource_Description {
            get {
                return ResourceManager.GetString("InputCalibrationSource_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Calibration source ähnelt.
        /// </summary>
        public static string InputCalibrationSource_Label {
            get {
                return ResourceManager.GetString("InputCalibrationSource_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Process value for calibration ähnelt.
        /// </summary>
        public static string InputHigh_Description {
            get {
                return ResourceManager.GetString("InputHigh_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Input high ähnelt.
        /// </summary>
        public static string InputHigh_Label {
            get {
                return ResourceManager.GetString("InputHigh_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Process value for calibration ähnelt.
        /// </summary>
        public static string InputLow_Description {
            get {
                return ResourceManager.GetString("InputLow_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Input low ähnelt.
        /// </summary>
        public static string InputLow_Label {
            get {
                return ResourceManager.GetString("InputLow_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Input signal of the unit ähnelt.
        /// </summary>
        public static string InputValue_Description {
            get {
                return ResourceManager.GetString("InputValue_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Input value ähnelt.
        /// </summary>
        public static string InputValue_Label {
            get {
                return ResourceManager.GetString("InputValue_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die In view of the unit type ähnelt.
        /// </summary>
        public static string IpBufferADC_Description {
            get {
                return ResourceManager.GetString("IpBufferADC_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die IpBuffer ADC ähnelt.
        /// </summary>
        public static string IpBufferADC_Label {
            get {
                return ResourceManager.GetString("IpBufferADC_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Date and time of the last place of configuration ähnelt.
        /// </summary>
        public static string LastConfigDate_Description {
            get {
                return ResourceManager.GetString("LastConfigDate_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Last config ähnelt.
        /// </summary>
        public static string LastConfigDate_Label {
            get {
                return ResourceManager.GetString("LastConfigDate_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die What happens with the output signal, if the input signal becomes that
        ///value  ähnelt.
        /// </summary>
        public static string OutputAction_Description {
            get {
                return ResourceManager.GetString("OutputAction_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Output Action ähnelt.
        /// </summary>
        public static string OutputAction_Label {
            get {
                return ResourceManager.GetString("OutputAction_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Output value source for output calibration ähnelt.
        /// </summary>
        public static string OutputCalibrationSource_Description {
            get {
                return ResourceManager.GetString("OutputCalibrationSource_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Calibration source ähnelt.
        /// </summary>
        public static string OutputCalibrationSource_Label {
            get {
                return ResourceManager.GetString("OutputCalibrationSource_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Process value of the output signal for calibration ähnelt.
        /// </summary>
        public static string OutputHigh_Description {
            get {
                return ResourceManager.GetString("OutputHigh_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Output high ähnelt.
        /// </summary>
        public static string OutputHigh_Label {
            get {
                return ResourceManager.GetString("OutputHigh_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die For a changed high clamp to take effect the signal must first go below the new limit ähnelt.
        /// </summary>
        public static string OutputHighClamp_Description {
            get {
                return ResourceManager.GetString("OutputHighClamp_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die High clamp ähnelt.
        /// </summary>
        public static string OutputHighClamp_Label {
            get {
                return ResourceManager.GetString("OutputHighClamp_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Process value of the output signal for calibration ähnelt.
        /// </summary>
        public static string OutputLow_Description {
            get {
                return ResourceManager.GetString("OutputLow_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Output low ähnelt.
        /// </summary>
        public static string OutputLow_Label {
            get {
                return ResourceManager.GetString("OutputLow_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die For a changed low clamp to take effect the signal must first go above the new limit ähnelt.
        /// </summary>
        public static string OutputLowClamp_Description {
            get {
                return ResourceManager.GetString("OutputLowClamp_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Low clamp ähnelt.
        /// </summary>
        public static string OutputLowClamp_Label {
            get {
                return ResourceManager.GetString("OutputLowClamp_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Output value source for output calibration ähnelt.
        /// </summary>
        public static string OutputValue_Description {
            get {
                return ResourceManager.GetString("OutputValue_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Output value ähnelt.
        /// </summary>
        public static string OutputValue_Label {
            get {
                return ResourceManager.GetString("OutputValue_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Type of the sensor, which is connected ähnelt.
        /// </summary>
        public static string SensorType_Description {
            get {
                return ResourceManager.GetString("SensorType_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sensor type ähnelt.
        /// </summary>
        public static string SensorType_Label {
            get {
                return ResourceManager.GetString("SensorType_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Serial number of the device ähnelt.
        /// </summary>
        public static string SerialNumber_Description {
            get {
                return ResourceManager.GetString("SerialNumber_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Serial number ähnelt.
        /// </summary>
        public static string SerialNumber_Label {
            get {
                return ResourceManager.GetString("SerialNumber_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die In view of the hum suppression and the reaction time ähnelt.
        /// </summary>
        public static string SincFilterADC_Description {
            get {
                return ResourceManager.GetString("SincFilterADC_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sinc filter ADC ähnelt.
        /// </summary>
        public static string SincFilterADC_Label {
            get {
                return ResourceManager.GetString("SincFilterADC_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Software revision of the device ähnelt.
        /// </summary>
        public static string SoftwareRevision_Description {
            get {
                return ResourceManager.GetString("SoftwareRevision_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Software rev. ähnelt.
        /// </summary>
        public static string SoftwareRevision_Label {
            get {
                return ResourceManager.GetString("SoftwareRevision_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die If ENABLED, no error for a wire interruption is indicated when
        ///Pt100/Pt1000 sensor connection
        ///is in three-wire ähnelt.
        /// </summary>
        public static string ThreeWireSensing_Description {
            get {
                return ResourceManager.GetString("ThreeWireSensing_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Three wire sensing ähnelt.
        /// </summary>
        public static string ThreeWireSensing_Label {
            get {
                return ResourceManager.GetString("ThreeWireSensing_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Transfer function  linear identity/characteristic  square root ähnelt.
        /// </summary>
        public static string TransferFunction_Description {
            get {
                return ResourceManager.GetString("TransferFunction_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Transfer function ähnelt.
        /// </summary>
        public static string TransferFunction_Label {
            get {
                return ResourceManager.GetString("TransferFunction_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Address of a CANopen unit ähnelt.
        /// </summary>
        public static string UnitAddress_Description {
            get {
                return ResourceManager.GetString("UnitAddress_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unit address ähnelt.
        /// </summary>
        public static string UnitAddress_Label {
            get {
                return ResourceManager.GetString("UnitAddress_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Device function type and product coding ähnelt.
        /// </summary>
        public static string UnitType_Description {
            get {
                return ResourceManager.GetString("UnitType_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unit type ähnelt.
        /// </summary>
        public static string UnitType_Label {
            get {
                return ResourceManager.GetString("UnitType_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Assembling information ähnelt.
        /// </summary>
        public static string UserReference_Description {
            get {
                return ResourceManager.GetString("UserReference_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die User reference ähnelt.
        /// </summary>
        public static string UserReference_Label {
            get {
                return ResourceManager.GetString("UserReference_Label", resourceCulture);
            }
        }
    }
}
