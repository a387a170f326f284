namespace Telsarel.Dtm.TorteVo.Shared.Resources
{
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die ".ResX"-Datei und führen dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Enums {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Enums() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telsarel.Dtm.TorteVo.Shared.Resources.Enums", typeof(Enums).Assembly);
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
        
        public static string AlarmOutputTypes_NormallyDeEnergised_Description {
            get {
                return ResourceManager.GetString("AlarmOutputTypes_NormallyDeEnergised_Description", resourceCulture);
            }
        }
        
        public static string AlarmOutputTypes_NormallyDeEnergised_Label {
            get {
                return ResourceManager.GetString("AlarmOutputTypes_NormallyDeEnergised_Label", resourceCulture);
            }
        }
        
        public static string AlarmOutputTypes_NormallyEnergised_Description {
            get {
                return ResourceManager.GetString("AlarmOutputTypes_NormallyEnergised_Description", resourceCulture);
            }
        }
        
        public static string AlarmOutputTypes_NormallyEnergised_Label {
            get {
                return ResourceManager.GetString("AlarmOutputTypes_NormallyEnergised_Label", resourceCulture);
            }
        }
        
        public static string AlarmResetTypes_AutoReset_Description {
            get {
                return ResourceManager.GetString("AlarmResetTypes_AutoReset_Description", resourceCulture);
            }
        }
        
        public static string AlarmResetTypes_AutoReset_Label {
            get {
                return ResourceManager.GetString("AlarmResetTypes_AutoReset_Label", resourceCulture);
            }
        }
        
        public static string AlarmResetTypes_ManualReset_Description {
            get {
                return ResourceManager.GetString("AlarmResetTypes_ManualReset_Description", resourceCulture);
            }
        }
        
        public static string AlarmResetTypes_ManualReset_Label {
            get {
                return ResourceManager.GetString("AlarmResetTypes_ManualReset_Label", resourceCulture);
            }
        }
        
        public static string AlarmTypes_High_Description {
            get {
                return ResourceManager.GetString("AlarmTypes_High_Description", resourceCulture);
            }
        }
        
        public static string AlarmTypes_High_Label {
            get {
                return ResourceManager.GetString("AlarmTypes_High_Label", resourceCulture);
            }
        }
        
        public static string AlarmTypes_Low_Description {
            get {
                return ResourceManager.GetString("AlarmTypes_Low_Description", resourceCulture);
            }
        }
        
        public static string AlarmTypes_Low_Label {
            get {
                return ResourceManager.GetString("AlarmTypes_Low_Label", resourceCulture);
            }
        }
        
        public static string AlarmTypes_Window_Description {
            get {
                return ResourceManager.GetString("AlarmTypes_Window_Description", resourceCulture);
            }
        }
        
        public static string AlarmTypes_Window_Label {
            get {
                return ResourceManager.GetString("AlarmTypes_Window_Label", resourceCulture);
            }
        }
        
        public static string BurnoutActions_Alarm1AndAlarm2Frozen_Description {
            get {
                return ResourceManager.GetString("BurnoutActions_Alarm1AndAlarm2Frozen_Description", resourceCulture);
            }
        }
        
        public static string BurnoutActions_Alarm1AndAlarm2Frozen_Label {
            get {
                return ResourceManager.GetString("BurnoutActions_Alarm1AndAlarm2Frozen_Label", resourceCulture);
            }
        }
        
        public static string BurnoutActions_Alarm1AndAlarm2Tripped_Description {
            get {
                return ResourceManager.GetString("BurnoutActions_Alarm1AndAlarm2Tripped_Description", resourceCulture);
            }
        }
        
        public static string BurnoutActions_Alarm1AndAlarm2Tripped_Label {
            get {
                return ResourceManager.GetString("BurnoutActions_Alarm1AndAlarm2Tripped_Label", resourceCulture);
            }
        }
        
        public static string BurnoutActions_Alarm1Tripped_Description {
            get {
                return ResourceManager.GetString("BurnoutActions_Alarm1Tripped_Description", resourceCulture);
            }
        }
        
        public static string BurnoutActions_Alarm1Tripped_Label {
            get {
                return ResourceManager.GetString("BurnoutActions_Alarm1Tripped_Label", resourceCulture);
            }
        }
        
        public static string BurnoutActions_Alarm2Tripped_Description {
            get {
                return ResourceManager.GetString("BurnoutActions_Alarm2Tripped_Description", resourceCulture);
            }
        }
        
        public static string BurnoutActions_Alarm2Tripped_Label {
            get {
                return ResourceManager.GetString("BurnoutActions_Alarm2Tripped_Label", resourceCulture);
            }
        }
        
        public static string BurnoutActions_None_Description {
            get {
                return ResourceManager.GetString("BurnoutActions_None_Description", resourceCulture);
            }
        }
        
        public static string BurnoutActions_None_Label {
            get {
                return ResourceManager.GetString("BurnoutActions_None_Label", resourceCulture);
            }
        }

        public static string CalibrationPoints_Current_25mA_Description {
            get {
                return ResourceManager.GetString("CalibrationPoints_Current_25mA_Description", resourceCulture);
            }
        }

        public static string CalibrationPoints_Current_25mA_Label {
            get {
                return ResourceManager.GetString("CalibrationPoints_Current_25mA_Label", resourceCulture);
            }
        }

        public static string CalibrationPoints_Current_5A_Description {
            get {
                return ResourceManager.GetString("CalibrationPoints_Current_5A_Description", resourceCulture);
            }
        }

        public static string CalibrationPoints_Current_5A_Label {
            get {
                return ResourceManager.GetString("CalibrationPoints_Current_5A_Label", resourceCulture);
            }
        }

        public static string CalibrationPoints_RES_12k_Description {
            get {
                return ResourceManager.GetString("CalibrationPoints_RES_12k_Description", resourceCulture);
            }
        }

        public static string CalibrationPoints_RES_12k_Label {
            get {
                return ResourceManager.GetString("CalibrationPoints_RES_12k_Label", resourceCulture);
            }
        }

        public static string CalibrationPoints_RES_1k5_Description {
            get {
                return ResourceManager.GetString("CalibrationPoints_RES_1k5_Description", resourceCulture);
            }
        }

        public static string CalibrationPoints_RES_1k5_Label {
            get {
                return ResourceManager.GetString("CalibrationPoints_RES_1k5_Label", resourceCulture);
            }
        }

        public static string CalibrationPoints_RES_750_Description {
            get {
                return ResourceManager.GetString("CalibrationPoints_RES_750_Description", resourceCulture);
            }
        }

        public static string CalibrationPoints_RES_750_Label {
            get {
                return ResourceManager.GetString("CalibrationPoints_RES_750_Label", resourceCulture);
            }
        }

        public static string CalibrationPoints_Voltage_150mV_Description {
            get {
                return ResourceManager.GetString("CalibrationPoints_Voltage_150mV_Description", resourceCulture);
            }
        }

        public static string CalibrationPoints_Voltage_150mV_Label {
            get {
                return ResourceManager.GetString("CalibrationPoints_Voltage_150mV_Label", resourceCulture);
            }
        }

        public static string CalibrationPoints_Voltage_300V_Description {
            get {
                return ResourceManager.GetString("CalibrationPoints_Voltage_300V_Description", resourceCulture);
            }
        }

        public static string CalibrationPoints_Voltage_300V_Label {
            get {
                return ResourceManager.GetString("CalibrationPoints_Voltage_300V_Label", resourceCulture);
            }
        }

        public static string CalibrationPoints_Voltage_30V_Description {
            get {
                return ResourceManager.GetString("CalibrationPoints_Voltage_30V_Description", resourceCulture);
            }
        }

        public static string CalibrationPoints_Voltage_30V_Label {
            get {
                return ResourceManager.GetString("CalibrationPoints_Voltage_30V_Label", resourceCulture);
            }
        }

        public static string CalibrationPoints_Voltage_600mV_Description {
            get {
                return ResourceManager.GetString("CalibrationPoints_Voltage_600mV_Description", resourceCulture);
            }
        }

        public static string CalibrationPoints_Voltage_600mV_Label {
            get {
                return ResourceManager.GetString("CalibrationPoints_Voltage_600mV_Label", resourceCulture);
            }
        }
        
        public static string SignalTypes_Current_25mA_Description {
            get {
                return ResourceManager.GetString("SignalTypes_Current_25mA_Description", resourceCulture);
            }
        }
        
        public static string SignalTypes_Current_25mA_Label {
            get {
                return ResourceManager.GetString("SignalTypes_Current_25mA_Label", resourceCulture);
            }
        }
        
        public static string SignalTypes_Current_5A_Description {
            get {
                return ResourceManager.GetString("SignalTypes_Current_5A_Description", resourceCulture);
            }
        }
        
        public static string SignalTypes_Current_5A_Label {
            get {
                return ResourceManager.GetString("SignalTypes_Current_5A_Label", resourceCulture);
            }
        }

        public static string SignalTypes_GroupLabel_Current {
            get {
                return ResourceManager.GetString("SignalTypes_GroupLabel_Current", resourceCulture);
            }
        }

        public static string SignalTypes_GroupLabel_Potentiometer {
            get {
                return ResourceManager.GetString("SignalTypes_GroupLabel_Potentiometer", resourceCulture);
            }
        }

        public static string SignalTypes_GroupLabel_Resistance {
            get {
                return ResourceManager.GetString("SignalTypes_GroupLabel_Resistance", resourceCulture);
            }
        }
        
        public static string SignalTypes_GroupLabel_RTD {
            get {
                return ResourceManager.GetString("SignalTypes_GroupLabel_RTD", resourceCulture);
            }
        }

        public static string SignalTypes_GroupLabel_Thermocouple {
            get {
                return ResourceManager.GetString("SignalTypes_GroupLabel_Thermocouple", resourceCulture);
            }
        }

        public static string SignalTypes_GroupLabel_Voltage {
            get {
                return ResourceManager.GetString("SignalTypes_GroupLabel_Voltage", resourceCulture);
            }
        }

        public static string SignalTypes_Potentiometer_Description {
            get {
                return ResourceManager.GetString("SignalTypes_Potentiometer_Description", resourceCulture);
            }
        }

        public static string SignalTypes_Potentiometer_Label {
            get {
                return ResourceManager.GetString("SignalTypes_Potentiometer_Label", resourceCulture);
            }
        }

        public static string SignalTypes_RES_12k_Description {
            get {
                return ResourceManager.GetString("SignalTypes_RES_12k_Description", resourceCulture);
            }
        }

        public static string SignalTypes_RES_12k_Label {
            get {
                return ResourceManager.GetString("SignalTypes_RES_12k_Label", resourceCulture);
            }
        }

        public static string SignalTypes_RES_1k5_Description {
            get {
                return ResourceManager.GetString("SignalTypes_RES_1k5_Description", resourceCulture);
            }
        }

        public static string SignalTypes_RES_1k5_Label {
            get {
                return ResourceManager.GetString("SignalTypes_RES_1k5_Label", resourceCulture);
            }
        }

        public static string SignalTypes_RES_750_Description {
            get {
                return ResourceManager.GetString("SignalTypes_RES_750_Description", resourceCulture);
            }
        }

        public static string SignalTypes_RES_750_Label {
            get {
                return ResourceManager.GetString("SignalTypes_RES_750_Label", resourceCulture);
            }
        }

        public static string SignalTypes_RTD_Cu10_Description {
            get {
                return ResourceManager.GetString("SignalTypes_RTD_Cu10_Description", resourceCulture);
            }
        }

        public static string SignalTypes_RTD_Cu10_Label {
            get {
                return ResourceManager.GetString("SignalTypes_RTD_Cu10_Label", resourceCulture);
            }
        }

        public static string SignalTypes_RTD_Ni120_Description {
            get {
                return ResourceManager.GetString("SignalTypes_RTD_Ni120_Description", resourceCulture);
            }
        }

        public static string SignalTypes_RTD_Ni120_Label {
            get {
                return ResourceManager.GetString("SignalTypes_RTD_Ni120_Label", resourceCulture);
            }
        }

        public static string SignalTypes_RTD_PT100_Description {
            get {
                return ResourceManager.GetString("SignalTypes_RTD_PT100_Description", resourceCulture);
            }
        }

        public static string SignalTypes_RTD_PT100_Label {
            get {
                return ResourceManager.GetString("SignalTypes_RTD_PT100_Label", resourceCulture);
            }
        }

        public static string SignalTypes_RTD_PT1000_Description {
            get {
                return ResourceManager.GetString("SignalTypes_RTD_PT1000_Description", resourceCulture);
            }
        }

        public static string SignalTypes_RTD_PT1000_Label {
            get {
                return ResourceManager.GetString("SignalTypes_RTD_PT1000_Label", resourceCulture);
            }
        }

        public static string SignalTypes_RTD_PT200_Description {
            get {
                return ResourceManager.GetString("SignalTypes_RTD_PT200_Description", resourceCulture);
            }
        }

        public static string SignalTypes_RTD_PT200_Label {
            get {
                return ResourceManager.GetString("SignalTypes_RTD_PT200_Label", resourceCulture);
            }
        }

        public static string SignalTypes_Thermocouple_B_Description {
            get {
                return ResourceManager.GetString("SignalTypes_Thermocouple_B_Description", resourceCulture);
            }
        }

        public static string SignalTypes_Thermocouple_B_Label {
            get {
                return ResourceManager.GetString("SignalTypes_Thermocouple_B_Label", resourceCulture);
            }
        }

        public static string SignalTypes_Thermocouple_E_Description {
            get {
                return ResourceManager.GetString("SignalTypes_Thermocouple_E_Description", resourceCulture);
            }
        }

        public static string SignalTypes_Thermocouple_E_Label {
            get {
                return ResourceManager.GetString("SignalTypes_Thermocouple_E_Label", resourceCulture);
            }
        }

        public static string SignalTypes_Thermocouple_J_Description {
            get {
                return ResourceManager.GetString("SignalTypes_Thermocouple_J_Description", resourceCulture);
            }
        }

        public static string SignalTypes_Thermocouple_J_Label {
            get {
                return ResourceManager.GetString("SignalTypes_Thermocouple_J_Label", resourceCulture);
            }
        }

        public static string SignalTypes_Thermocouple_K_Description {
            get {
                return ResourceManager.GetString("SignalTypes_Thermocouple_K_Description", resourceCulture);
            }
        }

        public static string SignalTypes_Thermocouple_K_Label {
            get {
                return ResourceManager.GetString("SignalTypes_Thermocouple_K_Label", resourceCulture);
            }
        }

        public static string SignalTypes_Thermocouple_L_Description {
            get {
                return ResourceManager.GetString("SignalTypes_Thermocouple_L_Description", resourceCulture);
            }
        }

        public static string SignalTypes_Thermocouple_L_Label {
            get {
                return ResourceManager.GetString("SignalTypes_Thermocouple_L_Label", resourceCulture);
            }
        }

        public static string SignalTypes_Thermocouple_N_Description {
            get {
                return ResourceManager.GetString("SignalTypes_Thermocouple_N_Description", resourceCulture);
            }
        }

        public static string SignalTypes_Thermocouple_N_Label {
            get {
                return ResourceManager.GetString("SignalTypes_Thermocouple_N_Label", resourceCulture);
            }
        }

        public static string SignalTypes_Thermocouple_R_Description {
            get {
                return ResourceManager.GetString("SignalTypes_Thermocouple_R_Description", resourceCulture);
            }
        }

        public static string SignalTypes_Thermocouple_R_Label {
            get {
                return ResourceManager.GetString("SignalTypes_Thermocouple_R_Label", resourceCulture);
            }
        }

        public static string SignalTypes_Thermocouple_S_Description {
            get {
                return ResourceManager.GetString("SignalTypes_Thermocouple_S_Description", resourceCulture);
            }
        }

        public static string SignalTypes_Thermocouple_S_Label {
            get {
                return ResourceManager.GetString("SignalTypes_Thermocouple_S_Label", resourceCulture);
            }
        }

        public static string SignalTypes_Thermocouple_T_Description {
            get {
                return ResourceManager.GetString("SignalTypes_Thermocouple_T_Description", resourceCulture);
            }
        }

        public static string SignalTypes_Thermocouple_T_Label {
            get {
                return ResourceManager.GetString("SignalTypes_Thermocouple_T_Label", resourceCulture);
            }
        }

        public static string SignalTypes_Thermocouple_U_Description {
            get {
                return ResourceManager.GetString("SignalTypes_Thermocouple_U_Description", resourceCulture);
            }
        }

        public static string SignalTypes_Thermocouple_U_Label {
            get {
                return ResourceManager.GetString("SignalTypes_Thermocouple_U_Label", resourceCulture);
            }
        }

        public static string SignalTypes_Voltage_150mV_Description {
            get {
                return ResourceManager.GetString("SignalTypes_Voltage_150mV_Description", resourceCulture);
            }
        }

        public static string SignalTypes_Voltage_150mV_Label {
            get {
                return ResourceManager.GetString("SignalTypes_Voltage_150mV_Label", resourceCulture);
            }
        }
        
        public static string SignalTypes_Voltage_300V_Description {
            get {
                return ResourceManager.GetString("SignalTypes_Voltage_300V_Description", resourceCulture);
            }
        }
        
        public static string SignalTypes_Voltage_300V_Label {
            get {
                return ResourceManager.GetString("SignalTypes_Voltage_300V_Label", resourceCulture);
            }
        }
        
        public static string SignalTypes_Voltage_30V_Description {
            get {
                return ResourceManager.GetString("SignalTypes_Voltage_30V_Description", resourceCulture);
            }
        }
        
        public static string SignalTypes_Voltage_30V_Label {
            get {
                return ResourceManager.GetString("SignalTypes_Voltage_30V_Label", resourceCulture);
            }
        }
        
        public static string SignalTypes_Voltage_600mV_Description {
            get {
                return ResourceManager.GetString("SignalTypes_Voltage_600mV_Description", resourceCulture);
            }
        }
        
        public static string SignalTypes_Voltage_600mV_Label {
            get {
                return ResourceManager.GetString("SignalTypes_Voltage_600mV_Label", resourceCulture);
            }
        }
        
        public static string SincFilterTypes_Auto_Description {
            get {
                return ResourceManager.GetString("SincFilterTypes_Auto_Description", resourceCulture);
            }
        }
        
        public static string SincFilterTypes_Auto_Label {
            get {
                return ResourceManager.GetString("SincFilterTypes_Auto_Label", resourceCulture);
            }
        }
        
        public static string SincFilterTypes_FastSettling_Description {
            get {
                return ResourceManager.GetString("SincFilterTypes_FastSettling_Description", resourceCulture);
            }
        }
        
        public static string SincFilterTypes_FastSettling_Label {
            get {
                return ResourceManager.GetString("SincFilterTypes_FastSettling_Label", resourceCulture);
            }
        }
        
        public static string SincFilterTypes_Sinc2_Description {
            get {
                return ResourceManager.GetString("SincFilterTypes_Sinc2_Description", resourceCulture);
            }
        }
        
        public static string SincFilterTypes_Sinc2_Label {
            get {
                return ResourceManager.GetString("SincFilterTypes_Sinc2_Label", resourceCulture);
            }
        }
        
        public static string SincFilterTypes_Sinc3_Description {
            get {
                return ResourceManager.GetString("SincFilterTypes_Sinc3_Description", resourceCulture);
            }
        }
        
        public static string SincFilterTypes_Sinc3_Label {
            get {
                return ResourceManager.GetString("SincFilterTypes_Sinc3_Label", resourceCulture);
            }
        }
    }
}
