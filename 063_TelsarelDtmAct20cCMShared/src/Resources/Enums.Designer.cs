namespace Telsarel.Dtm.Act20cCM.Shared.Resources {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Nachschlagen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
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
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telsarel.Dtm.Act20cCM.Shared.Resources.Enums", typeof(Enums).Assembly);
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

        public static string AIMeasuringMethods_ArithmeticAverage_Description {
            get {
                return ResourceManager.GetString("AIMeasuringMethods_ArithmeticAverage_Description", resourceCulture);
            }
        }
        
        public static string AIMeasuringMethods_ArithmeticAverage_Label {
            get {
                return ResourceManager.GetString("AIMeasuringMethods_ArithmeticAverage_Label", resourceCulture);
            }
        }
        
        public static string AIMeasuringMethods_TrueRMS_Description {
            get {
                return ResourceManager.GetString("AIMeasuringMethods_TrueRMS_Description", resourceCulture);
            }
        }
        
        public static string AIMeasuringMethods_TrueRMS_Label {
            get {
                return ResourceManager.GetString("AIMeasuringMethods_TrueRMS_Label", resourceCulture);
            }
        }
        
        public static string AIRanges_Current_10A_Description {
            get {
                return ResourceManager.GetString("AIRanges_Current_10A_Description", resourceCulture);
            }
        }
        
        public static string AIRanges_Current_10A_Label {
            get {
                return ResourceManager.GetString("AIRanges_Current_10A_Label", resourceCulture);
            }
        }
        
        public static string AIRanges_Current_5A_Description {
            get {
                return ResourceManager.GetString("AIRanges_Current_5A_Description", resourceCulture);
            }
        }
        
        public static string AIRanges_Current_5A_Label {
            get {
                return ResourceManager.GetString("AIRanges_Current_5A_Label", resourceCulture);
            }
        }
        
        public static string AOFaultBehaviors_None_Description {
            get {
                return ResourceManager.GetString("AOFaultBehaviors_None_Description", resourceCulture);
            }
        }
        
        public static string AOFaultBehaviors_None_Label {
            get {
                return ResourceManager.GetString("AOFaultBehaviors_None_Label", resourceCulture);
            }
        }
        
        public static string AOFaultBehaviors_OutputDownscale_Description {
            get {
                return ResourceManager.GetString("AOFaultBehaviors_OutputDownscale_Description", resourceCulture);
            }
        }
        
        public static string AOFaultBehaviors_OutputDownscale_Label {
            get {
                return ResourceManager.GetString("AOFaultBehaviors_OutputDownscale_Label", resourceCulture);
            }
        }
        
        public static string AOFaultBehaviors_OutputSubstituteValue_Description {
            get {
                return ResourceManager.GetString("AOFaultBehaviors_OutputSubstituteValue_Description", resourceCulture);
            }
        }
        
        public static string AOFaultBehaviors_OutputSubstituteValue_Label {
            get {
                return ResourceManager.GetString("AOFaultBehaviors_OutputSubstituteValue_Label", resourceCulture);
            }
        }
        
        public static string AOFaultBehaviors_OutputUpscale_Description {
            get {
                return ResourceManager.GetString("AOFaultBehaviors_OutputUpscale_Description", resourceCulture);
            }
        }
        
        public static string AOFaultBehaviors_OutputUpscale_Label {
            get {
                return ResourceManager.GetString("AOFaultBehaviors_OutputUpscale_Label", resourceCulture);
            }
        }
        
        public static string AORanges_Current_0_20mA_Description {
            get {
                return ResourceManager.GetString("AORanges_Current_0_20mA_Description", resourceCulture);
            }
        }
        
        public static string AORanges_Current_0_20mA_Label {
            get {
                return ResourceManager.GetString("AORanges_Current_0_20mA_Label", resourceCulture);
            }
        }
        
        public static string AORanges_Current_4_20mA_Description {
            get {
                return ResourceManager.GetString("AORanges_Current_4_20mA_Description", resourceCulture);
            }
        }
        
        public static string AORanges_Current_4_20mA_Label {
            get {
                return ResourceManager.GetString("AORanges_Current_4_20mA_Label", resourceCulture);
            }
        }
        
        public static string AORanges_Current_m20_20mA_Description {
            get {
                return ResourceManager.GetString("AORanges_Current_m20_20mA_Description", resourceCulture);
            }
        }
        
        public static string AORanges_Current_m20_20mA_Label {
            get {
                return ResourceManager.GetString("AORanges_Current_m20_20mA_Label", resourceCulture);
            }
        }
        
        public static string AORanges_GroupLabel_Current {
            get {
                return ResourceManager.GetString("AORanges_GroupLabel_Current", resourceCulture);
            }
        }
        
        public static string AORanges_GroupLabel_Voltage {
            get {
                return ResourceManager.GetString("AORanges_GroupLabel_Voltage", resourceCulture);
            }
        }
        
        public static string AORanges_Voltage_0_10V_Description {
            get {
                return ResourceManager.GetString("AORanges_Voltage_0_10V_Description", resourceCulture);
            }
        }
        
        public static string AORanges_Voltage_0_10V_Label {
            get {
                return ResourceManager.GetString("AORanges_Voltage_0_10V_Label", resourceCulture);
            }
        }
        
        public static string AORanges_Voltage_0_5V_Description {
            get {
                return ResourceManager.GetString("AORanges_Voltage_0_5V_Description", resourceCulture);
            }
        }
        
        public static string AORanges_Voltage_0_5V_Label {
            get {
                return ResourceManager.GetString("AORanges_Voltage_0_5V_Label", resourceCulture);
            }
        }
        
        public static string AORanges_Voltage_1_5V_Description {
            get {
                return ResourceManager.GetString("AORanges_Voltage_1_5V_Description", resourceCulture);
            }
        }
        
        public static string AORanges_Voltage_1_5V_Label {
            get {
                return ResourceManager.GetString("AORanges_Voltage_1_5V_Label", resourceCulture);
            }
        }
        
        public static string AORanges_Voltage_2_10V_Description {
            get {
                return ResourceManager.GetString("AORanges_Voltage_2_10V_Description", resourceCulture);
            }
        }
        
        public static string AORanges_Voltage_2_10V_Label {
            get {
                return ResourceManager.GetString("AORanges_Voltage_2_10V_Label", resourceCulture);
            }
        }
        
        public static string AORanges_Voltage_m10_10V_Description {
            get {
                return ResourceManager.GetString("AORanges_Voltage_m10_10V_Description", resourceCulture);
            }
        }
        
        public static string AORanges_Voltage_m10_10V_Label {
            get {
                return ResourceManager.GetString("AORanges_Voltage_m10_10V_Label", resourceCulture);
            }
        }
        
        public static string AORanges_Voltage_m5_5V_Description {
            get {
                return ResourceManager.GetString("AORanges_Voltage_m5_5V_Description", resourceCulture);
            }
        }
        
        public static string AORanges_Voltage_m5_5V_Label {
            get {
                return ResourceManager.GetString("AORanges_Voltage_m5_5V_Label", resourceCulture);
            }
        }
        
        public static string LEDStatus_Off_Description {
            get {
                return ResourceManager.GetString("LEDStatus_Off_Description", resourceCulture);
            }
        }
        
        public static string LEDStatus_Off_Label {
            get {
                return ResourceManager.GetString("LEDStatus_Off_Label", resourceCulture);
            }
        }
        
        public static string LEDStatus_PermanentGreen_Description {
            get {
                return ResourceManager.GetString("LEDStatus_PermanentGreen_Description", resourceCulture);
            }
        }
        
        public static string LEDStatus_PermanentGreen_Label {
            get {
                return ResourceManager.GetString("LEDStatus_PermanentGreen_Label", resourceCulture);
            }
        }
        
        public static string LEDStatus_PermanentRed_Description {
            get {
                return ResourceManager.GetString("LEDStatus_PermanentRed_Description", resourceCulture);
            }
        }
        
        public static string LEDStatus_PermanentRed_Label {
            get {
                return ResourceManager.GetString("LEDStatus_PermanentRed_Label", resourceCulture);
            }
        }
        
        public static string LEDStatus_RedBlinking_Description {
            get {
                return ResourceManager.GetString("LEDStatus_RedBlinking_Description", resourceCulture);
            }
        }
        
        public static string LEDStatus_RedBlinking_Label {
            get {
                return ResourceManager.GetString("LEDStatus_RedBlinking_Label", resourceCulture);
            }
        }
        
        public static string LEDStatus_RedFlashing_Description {
            get {
                return ResourceManager.GetString("LEDStatus_RedFlashing_Description", resourceCulture);
            }
        }
        
        public static string LEDStatus_RedFlashing_Label {
            get {
                return ResourceManager.GetString("LEDStatus_RedFlashing_Label", resourceCulture);
            }
        }
        
        public static string LEDStatus_RedFlashingIllegalDipSwitch_Description {
            get {
                return ResourceManager.GetString("LEDStatus_RedFlashingIllegalDipSwitch_Description", resourceCulture);
            }
        }
        
        public static string LEDStatus_RedFlashingIllegalDipSwitch_Label {
            get {
                return ResourceManager.GetString("LEDStatus_RedFlashingIllegalDipSwitch_Label", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagSetup_DiagnosisDisabled_Description {
            get {
                return ResourceManager.GetString("NE107PrimDiagSetup_DiagnosisDisabled_Description", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagSetup_DiagnosisDisabled_Label {
            get {
                return ResourceManager.GetString("NE107PrimDiagSetup_DiagnosisDisabled_Label", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagSetup_Failure_Description {
            get {
                return ResourceManager.GetString("NE107PrimDiagSetup_Failure_Description", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagSetup_Failure_Label {
            get {
                return ResourceManager.GetString("NE107PrimDiagSetup_Failure_Label", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagSetup_FunctionCheck_Description {
            get {
                return ResourceManager.GetString("NE107PrimDiagSetup_FunctionCheck_Description", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagSetup_FunctionCheck_Label {
            get {
                return ResourceManager.GetString("NE107PrimDiagSetup_FunctionCheck_Label", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagSetup_MaintenanceRequired_Description {
            get {
                return ResourceManager.GetString("NE107PrimDiagSetup_MaintenanceRequired_Description", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagSetup_MaintenanceRequired_Label {
            get {
                return ResourceManager.GetString("NE107PrimDiagSetup_MaintenanceRequired_Label", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagSetup_OutOfSpecification_Description {
            get {
                return ResourceManager.GetString("NE107PrimDiagSetup_OutOfSpecification_Description", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagSetup_OutOfSpecification_Label {
            get {
                return ResourceManager.GetString("NE107PrimDiagSetup_OutOfSpecification_Label", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagStatus_DiagnosisDisabled_NoSignal_Description {
            get {
                return ResourceManager.GetString("NE107PrimDiagStatus_DiagnosisDisabled_NoSignal_Description", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagStatus_DiagnosisDisabled_NoSignal_Label {
            get {
                return ResourceManager.GetString("NE107PrimDiagStatus_DiagnosisDisabled_NoSignal_Label", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagStatus_DiagnosisDisabled_Signal_Description {
            get {
                return ResourceManager.GetString("NE107PrimDiagStatus_DiagnosisDisabled_Signal_Description", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagStatus_DiagnosisDisabled_Signal_Label {
            get {
                return ResourceManager.GetString("NE107PrimDiagStatus_DiagnosisDisabled_Signal_Label", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagStatus_DiagnosisNotAvailable_Description {
            get {
                return ResourceManager.GetString("NE107PrimDiagStatus_DiagnosisNotAvailable_Description", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagStatus_DiagnosisNotAvailable_Label {
            get {
                return ResourceManager.GetString("NE107PrimDiagStatus_DiagnosisNotAvailable_Label", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagStatus_Failure_NoSignal_Description {
            get {
                return ResourceManager.GetString("NE107PrimDiagStatus_Failure_NoSignal_Description", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagStatus_Failure_NoSignal_Label {
            get {
                return ResourceManager.GetString("NE107PrimDiagStatus_Failure_NoSignal_Label", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagStatus_Failure_Signal_Description {
            get {
                return ResourceManager.GetString("NE107PrimDiagStatus_Failure_Signal_Description", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagStatus_Failure_Signal_Label {
            get {
                return ResourceManager.GetString("NE107PrimDiagStatus_Failure_Signal_Label", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagStatus_FunctionCheck_NoSignal_Description {
            get {
                return ResourceManager.GetString("NE107PrimDiagStatus_FunctionCheck_NoSignal_Description", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagStatus_FunctionCheck_NoSignal_Label {
            get {
                return ResourceManager.GetString("NE107PrimDiagStatus_FunctionCheck_NoSignal_Label", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagStatus_FunctionCheck_Signal_Description {
            get {
                return ResourceManager.GetString("NE107PrimDiagStatus_FunctionCheck_Signal_Description", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagStatus_FunctionCheck_Signal_Label {
            get {
                return ResourceManager.GetString("NE107PrimDiagStatus_FunctionCheck_Signal_Label", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagStatus_MaintenanceRequired_NoSignal_Description {
            get {
                return ResourceManager.GetString("NE107PrimDiagStatus_MaintenanceRequired_NoSignal_Description", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagStatus_MaintenanceRequired_NoSignal_Label {
            get {
                return ResourceManager.GetString("NE107PrimDiagStatus_MaintenanceRequired_NoSignal_Label", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagStatus_MaintenanceRequired_Signal_Description {
            get {
                return ResourceManager.GetString("NE107PrimDiagStatus_MaintenanceRequired_Signal_Description", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagStatus_MaintenanceRequired_Signal_Label {
            get {
                return ResourceManager.GetString("NE107PrimDiagStatus_MaintenanceRequired_Signal_Label", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagStatus_OutOfSpecification_NoSignal_Description {
            get {
                return ResourceManager.GetString("NE107PrimDiagStatus_OutOfSpecification_NoSignal_Description", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagStatus_OutOfSpecification_NoSignal_Label {
            get {
                return ResourceManager.GetString("NE107PrimDiagStatus_OutOfSpecification_NoSignal_Label", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagStatus_OutOfSpecification_Signal_Description {
            get {
                return ResourceManager.GetString("NE107PrimDiagStatus_OutOfSpecification_Signal_Description", resourceCulture);
            }
        }
        
        public static string NE107PrimDiagStatus_OutOfSpecification_Signal_Label {
            get {
                return ResourceManager.GetString("NE107PrimDiagStatus_OutOfSpecification_Signal_Label", resourceCulture);
            }
        }
        
        public static string NE107Status_DiagnosisDisabled_Description {
            get {
                return ResourceManager.GetString("NE107Status_DiagnosisDisabled_Description", resourceCulture);
            }
        }
        
        public static string NE107Status_DiagnosisDisabled_Label {
            get {
                return ResourceManager.GetString("NE107Status_DiagnosisDisabled_Label", resourceCulture);
            }
        }
        
        public static string NE107Status_DiagnosisEnabled_Description {
            get {
                return ResourceManager.GetString("NE107Status_DiagnosisEnabled_Description", resourceCulture);
            }
        }
        
        public static string NE107Status_DiagnosisEnabled_Label {
            get {
                return ResourceManager.GetString("NE107Status_DiagnosisEnabled_Label", resourceCulture);
            }
        }
        
        public static string NE107Status_Failure_Description {
            get {
                return ResourceManager.GetString("NE107Status_Failure_Description", resourceCulture);
            }
        }
        
        public static string NE107Status_Failure_Label {
            get {
                return ResourceManager.GetString("NE107Status_Failure_Label", resourceCulture);
            }
        }
        
        public static string NE107Status_FunctionCheck_Description {
            get {
                return ResourceManager.GetString("NE107Status_FunctionCheck_Description", resourceCulture);
            }
        }
        
        public static string NE107Status_FunctionCheck_Label {
            get {
                return ResourceManager.GetString("NE107Status_FunctionCheck_Label", resourceCulture);
            }
        }
        
        public static string NE107Status_MaintenanceRequired_Description {
            get {
                return ResourceManager.GetString("NE107Status_MaintenanceRequired_Description", resourceCulture);
            }
        }
        
        public static string NE107Status_MaintenanceRequired_Label {
            get {
                return ResourceManager.GetString("NE107Status_MaintenanceRequired_Label", resourceCulture);
            }
        }
        
        public static string NE107Status_OutOfSpecification_Description {
            get {
                return ResourceManager.GetString("NE107Status_OutOfSpecification_Description", resourceCulture);
            }
        }
        
        public static string NE107Status_OutOfSpecification_Label {
            get {
                return ResourceManager.GetString("NE107Status_OutOfSpecification_Label", resourceCulture);
            }
        }
        
        public static string OperationStates_Off_Description {
            get {
                return ResourceManager.GetString("OperationStates_Off_Description", resourceCulture);
            }
        }
        
        public static string OperationStates_Off_Label {
            get {
                return ResourceManager.GetString("OperationStates_Off_Label", resourceCulture);
            }
        }
        
        public static string OperationStates_On_Description {
            get {
                return ResourceManager.GetString("OperationStates_On_Description", resourceCulture);
            }
        }
        
        public static string OperationStates_On_Label {
            get {
                return ResourceManager.GetString("OperationStates_On_Label", resourceCulture);
            }
        }
        
        public static string RelayModes_DeenergizedOnAlarm_Description {
            get {
                return ResourceManager.GetString("RelayModes_DeenergizedOnAlarm_Description", resourceCulture);
            }
        }
        
        public static string RelayModes_DeenergizedOnAlarm_Label {
            get {
                return ResourceManager.GetString("RelayModes_DeenergizedOnAlarm_Label", resourceCulture);
            }
        }
        
        public static string RelayModes_EnergizedOnAlarm_Description {
            get {
                return ResourceManager.GetString("RelayModes_EnergizedOnAlarm_Description", resourceCulture);
            }
        }
        
        public static string RelayModes_EnergizedOnAlarm_Label {
            get {
                return ResourceManager.GetString("RelayModes_EnergizedOnAlarm_Label", resourceCulture);
            }
        }
        
        public static string TransferFunctionTypes_DirectActing_Description {
            get {
                return ResourceManager.GetString("TransferFunctionTypes_DirectActing_Description", resourceCulture);
            }
        }
        
        public static string TransferFunctionTypes_DirectActing_Label {
            get {
                return ResourceManager.GetString("TransferFunctionTypes_DirectActing_Label", resourceCulture);
            }
        }
        
        public static string TransferFunctionTypes_ReverseActing_Description {
            get {
                return ResourceManager.GetString("TransferFunctionTypes_ReverseActing_Description", resourceCulture);
            }
        }
        
        public static string TransferFunctionTypes_ReverseActing_Label {
            get {
                return ResourceManager.GetString("TransferFunctionTypes_ReverseActing_Label", resourceCulture);
            }
        }
    }
}
