namespace Telsarel.Dtm.TorteVo.Shared.Resources {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen hinzuzufügen oder zu entfernen, bearbeiten Sie die ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telsarel.Dtm.TorteVo.Shared.Resources.GeneratedResources", typeof(GeneratedResources).Assembly);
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

        public static string Alarm1High_Description {
            get {
                return ResourceManager.GetString("Alarm1High_Description", resourceCulture);
            }
        }

        public static string Alarm1High_Label {
            get {
                return ResourceManager.GetString("Alarm1High_Label", resourceCulture);
            }
        }

        public static string Alarm1Hysteresis_Description {
            get {
                return ResourceManager.GetString("Alarm1Hysteresis_Description", resourceCulture);
            }
        }

        public static string Alarm1Hysteresis_Label {
            get {
                return ResourceManager.GetString("Alarm1Hysteresis_Label", resourceCulture);
            }
        }

        public static string Alarm1Low_Description {
            get {
                return ResourceManager.GetString("Alarm1Low_Description", resourceCulture);
            }
        }

        public static string Alarm1Low_Label {
            get {
                return ResourceManager.GetString("Alarm1Low_Label", resourceCulture);
            }
        }

        public static string Alarm1OutputType_Description {
            get {
                return ResourceManager.GetString("Alarm1OutputType_Description", resourceCulture);
            }
        }

        public static string Alarm1OutputType_Label {
            get {
                return ResourceManager.GetString("Alarm1OutputType_Label", resourceCulture);
            }
        }

        public static string Alarm1ResetDelay_Description {
            get {
                return ResourceManager.GetString("Alarm1ResetDelay_Description", resourceCulture);
            }
        }

        public static string Alarm1ResetDelay_Label {
            get {
                return ResourceManager.GetString("Alarm1ResetDelay_Label", resourceCulture);
            }
        }

        public static string Alarm1ResetRaw_Description {
            get {
                return ResourceManager.GetString("Alarm1ResetRaw_Description", resourceCulture);
            }
        }

        public static string Alarm1ResetRaw_Label {
            get {
                return ResourceManager.GetString("Alarm1ResetRaw_Label", resourceCulture);
            }
        }

        public static string Alarm1ResetType_Description {
            get {
                return ResourceManager.GetString("Alarm1ResetType_Description", resourceCulture);
            }
        }

        public static string Alarm1ResetType_Label {
            get {
                return ResourceManager.GetString("Alarm1ResetType_Label", resourceCulture);
            }
        }

        public static string Alarm1Status_Description {
            get {
                return ResourceManager.GetString("Alarm1Status_Description", resourceCulture);
            }
        }

        public static string Alarm1Status_Label {
            get {
                return ResourceManager.GetString("Alarm1Status_Label", resourceCulture);
            }
        }

        public static string Alarm1Trip_Description {
            get {
                return ResourceManager.GetString("Alarm1Trip_Description", resourceCulture);
            }
        }

        public static string Alarm1Trip_Label {
            get {
                return ResourceManager.GetString("Alarm1Trip_Label", resourceCulture);
            }
        }

        public static string Alarm1TripDelay_Description {
            get {
                return ResourceManager.GetString("Alarm1TripDelay_Description", resourceCulture);
            }
        }

        public static string Alarm1TripDelay_Label {
            get {
                return ResourceManager.GetString("Alarm1TripDelay_Label", resourceCulture);
            }
        }

        public static string Alarm1Tripped_Description {
            get {
                return ResourceManager.GetString("Alarm1Tripped_Description", resourceCulture);
            }
        }

        public static string Alarm1Tripped_Label {
            get {
                return ResourceManager.GetString("Alarm1Tripped_Label", resourceCulture);
            }
        }

        public static string Alarm1TripRaw_Description {
            get {
                return ResourceManager.GetString("Alarm1TripRaw_Description", resourceCulture);
            }
        }

        public static string Alarm1TripRaw_Label {
            get {
                return ResourceManager.GetString("Alarm1TripRaw_Label", resourceCulture);
            }
        }

        public static string Alarm1Type_Description {
            get {
                return ResourceManager.GetString("Alarm1Type_Description", resourceCulture);
            }
        }

        public static string Alarm1Type_Label {
            get {
                return ResourceManager.GetString("Alarm1Type_Label", resourceCulture);
            }
        }

        public static string Alarm2High_Description {
            get {
                return ResourceManager.GetString("Alarm2High_Description", resourceCulture);
            }
        }

        public static string Alarm2High_Label {
            get {
                return ResourceManager.GetString("Alarm2High_Label", resourceCulture);
            }
        }

        public static string Alarm2Hysteresis_Description {
            get {
                return ResourceManager.GetString("Alarm2Hysteresis_Description", resourceCulture);
            }
        }

        public static string Alarm2Hysteresis_Label {
            get {
                return ResourceManager.GetString("Alarm2Hysteresis_Label", resourceCulture);
            }
        }

        public static string Alarm2Low_Description {
            get {
                return ResourceManager.GetString("Alarm2Low_Description", resourceCulture);
            }
        }

        public static string Alarm2Low_Label {
            get {
                return ResourceManager.GetString("Alarm2Low_Label", resourceCulture);
            }
        }

        public static string Alarm2OutputType_Description {
            get {
                return ResourceManager.GetString("Alarm2OutputType_Description", resourceCulture);
            }
        }

        public static string Alarm2OutputType_Label {
            get {
                return ResourceManager.GetString("Alarm2OutputType_Label", resourceCulture);
            }
        }

        public static string Alarm2ResetDelay_Description {
            get {
                return ResourceManager.GetString("Alarm2ResetDelay_Description", resourceCulture);
            }
        }

        public static string Alarm2ResetDelay_Label {
            get {
                return ResourceManager.GetString("Alarm2ResetDelay_Label", resourceCulture);
            }
        }

        public static string Alarm2ResetRaw_Description {
            get {
                return ResourceManager.GetString("Alarm2ResetRaw_Description", resourceCulture);
            }
        }

        public static string Alarm2ResetRaw_Label {
            get {
                return ResourceManager.GetString("Alarm2ResetRaw_Label", resourceCulture);
            }
        }

        public static string Alarm2ResetType_Description {
            get {
                return ResourceManager.GetString("Alarm2ResetType_Description", resourceCulture);
            }
        }

        public static string Alarm2ResetType_Label {
            get {
                return ResourceManager.GetString("Alarm2ResetType_Label", resourceCulture);
            }
        }

        public static string Alarm2SameAsAlarm1_Description {
            get {
                return ResourceManager.GetString("Alarm2SameAsAlarm1_Description", resourceCulture);
            }
        }

        public static string Alarm2SameAsAlarm1_Label {
            get {
                return ResourceManager.GetString("Alarm2SameAsAlarm1_Label", resourceCulture);
            }
        }

        public static string Alarm2Status_Description {
            get {
                return ResourceManager.GetString("Alarm2Status_Description", resourceCulture);
            }
        }

        public static string Alarm2Status_Label {
            get {
                return ResourceManager.GetString("Alarm2Status_Label", resourceCulture);
            }
        }

        public static string Alarm2Trip_Description {
            get {
                return ResourceManager.GetString("Alarm2Trip_Description", resourceCulture);
            }
        }

        public static string Alarm2Trip_Label {
            get {
                return ResourceManager.GetString("Alarm2Trip_Label", resourceCulture);
            }
        }

        public static string Alarm2TripDelay_Description {
            get {
                return ResourceManager.GetString("Alarm2TripDelay_Description", resourceCulture);
            }
        }

        public static string Alarm2TripDelay_Label {
            get {
                return ResourceManager.GetString("Alarm2TripDelay_Label", resourceCulture);
            }
        }

        public static string Alarm2Tripped_Description {
            get {
                return ResourceManager.GetString("Alarm2Tripped_Description", resourceCulture);
            }
        }

        public static string Alarm2Tripped_Label {
            get {
                return ResourceManager.GetString("Alarm2Tripped_Label", resourceCulture);
            }
        }

        public static string Alarm2TripRaw_Description {
            get {
                return ResourceManager.GetString("Alarm2TripRaw_Description", resourceCulture);
            }
        }

        public static string Alarm2TripRaw_Label {
            get {
                return ResourceManager.GetString("Alarm2TripRaw_Label", resourceCulture);
            }
        }

        public static string Alarm2Type_Description {
            get {
                return ResourceManager.GetString("Alarm2Type_Description", resourceCulture);
            }
        }

        public static string Alarm2Type_Label {
            get {
                return ResourceManager.GetString("Alarm2Type_Label", resourceCulture);
            }
        }

        public static string BurnoutAction_Description {
            get {
                return ResourceManager.GetString("BurnoutAction_Description", resourceCulture);
            }
        }

        public static string BurnoutAction_Label {
            get {
                return ResourceManager.GetString("BurnoutAction_Label", resourceCulture);
            }
        }

        public static string CalData_Description {
            get {
                return ResourceManager.GetString("CalData_Description", resourceCulture);
            }
        }

        public static string CalData_Label {
            get {
                return ResourceManager.GetString("CalData_Label", resourceCulture);
            }
        }

        public static string CalData12kOhm_Description {
            get {
                return ResourceManager.GetString("CalData12kOhm_Description", resourceCulture);
            }
        }

        public static string CalData12kOhm_Label {
            get {
                return ResourceManager.GetString("CalData12kOhm_Label", resourceCulture);
            }
        }

        public static string CalData150mV_Description {
            get {
                return ResourceManager.GetString("CalData150mV_Description", resourceCulture);
            }
        }

        public static string CalData150mV_Label {
            get {
                return ResourceManager.GetString("CalData150mV_Label", resourceCulture);
            }
        }

        public static string CalData1k5Ohm_Description {
            get {
                return ResourceManager.GetString("CalData1k5Ohm_Description", resourceCulture);
            }
        }

        public static string CalData1k5Ohm_Label {
            get {
                return ResourceManager.GetString("CalData1k5Ohm_Label", resourceCulture);
            }
        }

        public static string CalData25mA_Description {
            get {
                return ResourceManager.GetString("CalData25mA_Description", resourceCulture);
            }
        }

        public static string CalData25mA_Label {
            get {
                return ResourceManager.GetString("CalData25mA_Label", resourceCulture);
            }
        }

        public static string CalData300V_Description {
            get {
                return ResourceManager.GetString("CalData300V_Description", resourceCulture);
            }
        }

        public static string CalData300V_Label {
            get {
                return ResourceManager.GetString("CalData300V_Label", resourceCulture);
            }
        }

        public static string CalData30V_Description {
            get {
                return ResourceManager.GetString("CalData30V_Description", resourceCulture);
            }
        }

        public static string CalData30V_Label {
            get {
                return ResourceManager.GetString("CalData30V_Label", resourceCulture);
            }
        }

        public static string CalData5A_Description {
            get {
                return ResourceManager.GetString("CalData5A_Description", resourceCulture);
            }
        }

        public static string CalData5A_Label {
            get {
                return ResourceManager.GetString("CalData5A_Label", resourceCulture);
            }
        }

        public static string CalData600mV_Description {
            get {
                return ResourceManager.GetString("CalData600mV_Description", resourceCulture);
            }
        }

        public static string CalData600mV_Label {
            get {
                return ResourceManager.GetString("CalData600mV_Label", resourceCulture);
            }
        }

        public static string CalData750Ohm_Description {
            get {
                return ResourceManager.GetString("CalData750Ohm_Description", resourceCulture);
            }
        }

        public static string CalData750Ohm_Label {
            get {
                return ResourceManager.GetString("CalData750Ohm_Label", resourceCulture);
            }
        }

        public static string CJCTemperature_Description {
            get {
                return ResourceManager.GetString("CJCTemperature_Description", resourceCulture);
            }
        }

        public static string CJCTemperature_Label {
            get {
                return ResourceManager.GetString("CJCTemperature_Label", resourceCulture);
            }
        }

        public static string DecimationADC_Description {
            get {
                return ResourceManager.GetString("DecimationADC_Description", resourceCulture);
            }
        }

        public static string DecimationADC_Label {
            get {
                return ResourceManager.GetString("DecimationADC_Label", resourceCulture);
            }
        }

        public static string DeviceDescription {
            get {
                return ResourceManager.GetString("DeviceDescription", resourceCulture);
            }
        }

        public static string DeviceName {
            get {
                return ResourceManager.GetString("DeviceName", resourceCulture);
            }
        }

        public static string FactoryCalData_Description {
            get {
                return ResourceManager.GetString("FactoryCalData_Description", resourceCulture);
            }
        }

        public static string FactoryCalData_Label {
            get {
                return ResourceManager.GetString("FactoryCalData_Label", resourceCulture);
            }
        }

        public static string FactoryCalData12kOhm_Description {
            get {
                return ResourceManager.GetString("FactoryCalData12kOhm_Description", resourceCulture);
            }
        }

        public static string FactoryCalData12kOhm_Label {
            get {
                return ResourceManager.GetString("FactoryCalData12kOhm_Label", resourceCulture);
            }
        }

        public static string FactoryCalData150mV_Description {
            get {
                return ResourceManager.GetString("FactoryCalData150mV_Description", resourceCulture);
            }
        }

        public static string FactoryCalData150mV_Label {
            get {
                return ResourceManager.GetString("FactoryCalData150mV_Label", resourceCulture);
            }
        }

        public static string FactoryCalData1k5Ohm_Description {
            get {
                return ResourceManager.GetString("FactoryCalData1k5Ohm_Description", resourceCulture);
            }
        }

        public static string FactoryCalData1k5Ohm_Label {
            get {
                return ResourceManager.GetString("FactoryCalData1k5Ohm_Label", resourceCulture);
            }
        }

        public static string FactoryCalData25mA_Description {
            get {
                return ResourceManager.GetString("FactoryCalData25mA_Description", resourceCulture);
            }
        }

        public static string FactoryCalData25mA_Label {
            get {
                return ResourceManager.GetString("FactoryCalData25mA_Label", resourceCulture);
            }
        }

        public static string FactoryCalData300V_Description {
            get {
                return ResourceManager.GetString("FactoryCalData300V_Description", resourceCulture);
            }
        }

        public static string FactoryCalData300V_Label {
            get {
                return ResourceManager.GetString("FactoryCalData300V_Label", resourceCulture);
            }
        }

        public static string FactoryCalData30V_Description {
            get {
                return ResourceManager.GetString("FactoryCalData30V_Description", resourceCulture);
            }
        }

        public static string FactoryCalData30V_Label {
            get {
                return ResourceManager.GetString("FactoryCalData30V_Label", resourceCulture);
            }
        }

        public static string FactoryCalData5A_Description {
            get {
                return ResourceManager.GetString("FactoryCalData5A_Description", resourceCulture);
            }
        }

        public static string FactoryCalData5A_Label {
            get {
                return ResourceManager.GetString("FactoryCalData5A_Label", resourceCulture);
            }
        }

        public static string FactoryCalData600mV_Description {
            get {
                return ResourceManager.GetString("FactoryCalData600mV_Description", resourceCulture);
            }
        }

        public static string FactoryCalData600mV_Label {
            get {
                return ResourceManager.GetString("FactoryCalData600mV_Label", resourceCulture);
            }
        }

        public static string FactoryCalData750Ohm_Description {
            get {
                return ResourceManager.GetString("FactoryCalData750Ohm_Description", resourceCulture);
            }
        }

        public static string FactoryCalData750Ohm_Label {
            get {
                return ResourceManager.GetString("FactoryCalData750Ohm_Label", resourceCulture);
            }
        }

        public static string HardwareRevision_Description {
            get {
                return ResourceManager.GetString("HardwareRevision_Description", resourceCulture);
            }
        }

        public static string HardwareRevision_Label {
            get {
                return ResourceManager.GetString("HardwareRevision_Label", resourceCulture);
            }
        }

        public static string IdTag_Description {
            get {
                return ResourceManager.GetString("IdTag_Description", resourceCulture);
            }
        }

        public static string IdTag_Label {
            get {
                return ResourceManager.GetString("IdTag_Label", resourceCulture);
            }
        }

        public static string Inhibit_Description {
            get {
                return ResourceManager.GetString("Inhibit_Description", resourceCulture);
            }
        }

        public static string Inhibit_Label {
            get {
                return ResourceManager.GetString("Inhibit_Label", resourceCulture);
            }
        }

        public static string InputValue_Description {
            get {
                return ResourceManager.GetString("InputValue_Description", resourceCulture);
            }
        }

        public static string InputValue_Label {
            get {
                return ResourceManager.GetString("InputValue_Label", resourceCulture);
            }
        }

        public static string IpBufferADC_Description {
            get {
                return ResourceManager.GetString("IpBufferADC_Description", resourceCulture);
            }
        }

        public static string IpBufferADC_Label {
            get {
                return ResourceManager.GetString("IpBufferADC_Label", resourceCulture);
            }
        }

        public static string MaxPotValue_Description {
            get {
                return ResourceManager.GetString("MaxPotValue_Description", resourceCulture);
            }
        }

        public static string MaxPotValue_Label {
            get {
                return ResourceManager.GetString("MaxPotValue_Label", resourceCulture);
            }
        }

        public static string OrderNumber_Description {
            get {
                return ResourceManager.GetString("OrderNumber_Description", resourceCulture);
            }
        }

        public static string OrderNumber_Label {
            get {
                return ResourceManager.GetString("OrderNumber_Label", resourceCulture);
            }
        }

        public static string RawInputValue_Description {
            get {
                return ResourceManager.GetString("RawInputValue_Description", resourceCulture);
            }
        }

        public static string RawInputValue_Label {
            get {
                return ResourceManager.GetString("RawInputValue_Label", resourceCulture);
            }
        }

        public static string ReloadFromEEPROM_Description {
            get {
                return ResourceManager.GetString("ReloadFromEEPROM_Description", resourceCulture);
            }
        }

        public static string ReloadFromEEPROM_Label {
            get {
                return ResourceManager.GetString("ReloadFromEEPROM_Label", resourceCulture);
            }
        }

        public static string SensorType_Description {
            get {
                return ResourceManager.GetString("SensorType_Description", resourceCulture);
            }
        }

        public static string SensorType_Label {
            get {
                return ResourceManager.GetString("SensorType_Label", resourceCulture);
            }
        }

        public static string SerialNumber_Description {
            get {
                return ResourceManager.GetString("SerialNumber_Description", resourceCulture);
            }
        }

        public static string SerialNumber_Label {
            get {
                return ResourceManager.GetString("SerialNumber_Label", resourceCulture);
            }
        }

        public static string SincFilterADC_Description {
            get {
                return ResourceManager.GetString("SincFilterADC_Description", resourceCulture);
            }
        }

        public static string SincFilterADC_Label {
            get {
                return ResourceManager.GetString("SincFilterADC_Label", resourceCulture);
            }
        }

        public static string ThreeWireSensing_Description {
            get {
                return ResourceManager.GetString("ThreeWireSensing_Description", resourceCulture);
            }
        }

        public static string ThreeWireSensing_Label {
            get {
                return ResourceManager.GetString("ThreeWireSensing_Label", resourceCulture);
            }
        }

        public static string UnitType_Description {
            get {
                return ResourceManager.GetString("UnitType_Description", resourceCulture);
            }
        }

        public static string UnitType_Label {
            get {
                return ResourceManager.GetString("UnitType_Label", resourceCulture);
            }
        }

        public static string UserReference_Description {
            get {
                return ResourceManager.GetString("UserReference_Description", resourceCulture);
            }
        }

        public static string UserReference_Label {
            get {
                return ResourceManager.GetString("UserReference_Label", resourceCulture);
            }
        }

        public static string Version_Description {
            get {
                return ResourceManager.GetString("Version_Description", resourceCulture);
            }
        }

        public static string Version_Label {
            get {
                return ResourceManager.GetString("Version_Label", resourceCulture);
            }
        }
    }
}
