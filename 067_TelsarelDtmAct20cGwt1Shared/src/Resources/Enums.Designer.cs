#pragma warning disable 1591

namespace Telsarel.Dtm.Act20cGwt1.Shared.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Enums {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Enums() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telsarel.Dtm.Act20cGwt1.Shared.Resources.Enums", typeof(Enums).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string IPv4AddressAssignmentModes_DynamicDHCP_Description {
            get {
                return ResourceManager.GetString("IPv4AddressAssignmentModes_DynamicDHCP_Description", resourceCulture);
            }
        }
        
        public static string IPv4AddressAssignmentModes_DynamicDHCP_Label {
            get {
                return ResourceManager.GetString("IPv4AddressAssignmentModes_DynamicDHCP_Label", resourceCulture);
            }
        }
        
        public static string IPv4AddressAssignmentModes_Static_Description {
            get {
                return ResourceManager.GetString("IPv4AddressAssignmentModes_Static_Description", resourceCulture);
            }
        }
        
        public static string IPv4AddressAssignmentModes_Static_Label {
            get {
                return ResourceManager.GetString("IPv4AddressAssignmentModes_Static_Label", resourceCulture);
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
        
        public static string LEDStatus_RedGreenBlinking_Description {
            get {
                return ResourceManager.GetString("LEDStatus_RedGreenBlinking_Description", resourceCulture);
            }
        }
        
        public static string LEDStatus_RedGreenBlinking_Label {
            get {
                return ResourceManager.GetString("LEDStatus_RedGreenBlinking_Label", resourceCulture);
            }
        }
        
        public static string NE107CCDeviceStatus_AddressSlotUnused_Description {
            get {
                return ResourceManager.GetString("NE107CCDeviceStatus_AddressSlotUnused_Description", resourceCulture);
            }
        }
        
        public static string NE107CCDeviceStatus_AddressSlotUnused_Label {
            get {
                return ResourceManager.GetString("NE107CCDeviceStatus_AddressSlotUnused_Label", resourceCulture);
            }
        }
        
        public static string NE107CCDeviceStatus_DiagnosisDisabled_Description {
            get {
                return ResourceManager.GetString("NE107CCDeviceStatus_DiagnosisDisabled_Description", resourceCulture);
            }
        }
        
        public static string NE107CCDeviceStatus_DiagnosisDisabled_Label {
            get {
                return ResourceManager.GetString("NE107CCDeviceStatus_DiagnosisDisabled_Label", resourceCulture);
            }
        }
        
        public static string NE107CCDeviceStatus_DiagnosisEnabled_Description {
            get {
                return ResourceManager.GetString("NE107CCDeviceStatus_DiagnosisEnabled_Description", resourceCulture);
            }
        }
        
        public static string NE107CCDeviceStatus_DiagnosisEnabled_Label {
            get {
                return ResourceManager.GetString("NE107CCDeviceStatus_DiagnosisEnabled_Label", resourceCulture);
            }
        }
        
        public static string NE107CCDeviceStatus_DuplicateAddress_Description {
            get {
                return ResourceManager.GetString("NE107CCDeviceStatus_DuplicateAddress_Description", resourceCulture);
            }
        }
        
        public static string NE107CCDeviceStatus_DuplicateAddress_Label {
            get {
                return ResourceManager.GetString("NE107CCDeviceStatus_DuplicateAddress_Label", resourceCulture);
            }
        }
        
        public static string NE107CCDeviceStatus_Failure_Description {
            get {
                return ResourceManager.GetString("NE107CCDeviceStatus_Failure_Description", resourceCulture);
            }
        }
        
        public static string NE107CCDeviceStatus_Failure_Label {
            get {
                return ResourceManager.GetString("NE107CCDeviceStatus_Failure_Label", resourceCulture);
            }
        }
        
        public static string NE107CCDeviceStatus_FunctionCheck_Description {
            get {
                return ResourceManager.GetString("NE107CCDeviceStatus_FunctionCheck_Description", resourceCulture);
            }
        }
        
        public static string NE107CCDeviceStatus_FunctionCheck_Label {
            get {
                return ResourceManager.GetString("NE107CCDeviceStatus_FunctionCheck_Label", resourceCulture);
            }
        }
        
        public static string NE107CCDeviceStatus_InvalidCCDevice_Description {
            get {
                return ResourceManager.GetString("NE107CCDeviceStatus_InvalidCCDevice_Description", resourceCulture);
            }
        }
        
        public static string NE107CCDeviceStatus_InvalidCCDevice_Label {
            get {
                return ResourceManager.GetString("NE107CCDeviceStatus_InvalidCCDevice_Label", resourceCulture);
            }
        }
        
        public static string NE107CCDeviceStatus_MaintenanceRequired_Description {
            get {
                return ResourceManager.GetString("NE107CCDeviceStatus_MaintenanceRequired_Description", resourceCulture);
            }
        }
        
        public static string NE107CCDeviceStatus_MaintenanceRequired_Label {
            get {
                return ResourceManager.GetString("NE107CCDeviceStatus_MaintenanceRequired_Label", resourceCulture);
            }
        }
        
        public static string NE107CCDeviceStatus_MissingCCDevice_Description {
            get {
                return ResourceManager.GetString("NE107CCDeviceStatus_MissingCCDevice_Description", resourceCulture);
            }
        }
        
        public static string NE107CCDeviceStatus_MissingCCDevice_Label {
            get {
                return ResourceManager.GetString("NE107CCDeviceStatus_MissingCCDevice_Label", resourceCulture);
            }
        }
        
        public static string NE107CCDeviceStatus_NewCCDevice_Description {
            get {
                return ResourceManager.GetString("NE107CCDeviceStatus_NewCCDevice_Description", resourceCulture);
            }
        }
        
        public static string NE107CCDeviceStatus_NewCCDevice_Label {
            get {
                return ResourceManager.GetString("NE107CCDeviceStatus_NewCCDevice_Label", resourceCulture);
            }
        }
        
        public static string NE107CCDeviceStatus_OutOfSpecification_Description {
            get {
                return ResourceManager.GetString("NE107CCDeviceStatus_OutOfSpecification_Description", resourceCulture);
            }
        }
        
        public static string NE107CCDeviceStatus_OutOfSpecification_Label {
            get {
                return ResourceManager.GetString("NE107CCDeviceStatus_OutOfSpecification_Label", resourceCulture);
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
        
        public static string ProcessValueDataFormats_Type20000_Description {
            get {
                return ResourceManager.GetString("ProcessValueDataFormats_Type20000_Description", resourceCulture);
            }
        }
        
        public static string ProcessValueDataFormats_Type20000_Label {
            get {
                return ResourceManager.GetString("ProcessValueDataFormats_Type20000_Label", resourceCulture);
            }
        }
        
        public static string ProcessValueDataFormats_TypeS7_Description {
            get {
                return ResourceManager.GetString("ProcessValueDataFormats_TypeS7_Description", resourceCulture);
            }
        }
        
        public static string ProcessValueDataFormats_TypeS7_Label {
            get {
                return ResourceManager.GetString("ProcessValueDataFormats_TypeS7_Label", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
