namespace Telsarel.Dtm.Act20cCM.Shared.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class GroupHeadings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal GroupHeadings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telsarel.Dtm.Act20cCM.Shared.Resources.GroupHeadings", typeof(GroupHeadings).Assembly);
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

        public static string AlarmRelayMapping_Description {
            get {
                return ResourceManager.GetString("AlarmRelayMapping_Description", resourceCulture);
            }
        }

        public static string Diagnosis_Configuration_GroupHeading {
            get {
                return ResourceManager.GetString("Diagnosis_Configuration_GroupHeading", resourceCulture);
            }
        }

        public static string Diagnosis_Hardware_GroupHeading {
            get {
                return ResourceManager.GetString("Diagnosis_Hardware_GroupHeading", resourceCulture);
            }
        }

        public static string Diagnosis_OperationConditions_GroupHeading {
            get {
                return ResourceManager.GetString("Diagnosis_OperationConditions_GroupHeading", resourceCulture);
            }
        }

        public static string ParameterizeUI_DiagnosisSettings_GroupHeading {
            get {
                return ResourceManager.GetString("ParameterizeUI_DiagnosisSettings_GroupHeading", resourceCulture);
            }
        }

        public static string ParameterizeUi_Ai_GroupHeading {
            get {
                return ResourceManager.GetString("ParameterizeUi_Ai_GroupHeading", resourceCulture);
            }
        }

        public static string ParameterizeUi_AlarmRelayMapping_GroupHeading {
            get {
                return ResourceManager.GetString("ParameterizeUi_AlarmRelayMapping_GroupHeading", resourceCulture);
            }
        }

        public static string ParameterizeUi_Ao_GroupHeading {
            get {
                return ResourceManager.GetString("ParameterizeUi_Ao_GroupHeading", resourceCulture);
            }
        }

        public static string ParameterizeUi_Identification_GroupHeading {
            get {
                return ResourceManager.GetString("ParameterizeUi_Identification_GroupHeading", resourceCulture);
            }
        }

        public static string ParameterizeUi_Network_GroupHeading {
            get {
                return ResourceManager.GetString("ParameterizeUi_Network_GroupHeading", resourceCulture);
            }
        }

        public static string ParameterizeUi_OperationMonitoring_GroupHeading {
            get {
                return ResourceManager.GetString("ParameterizeUi_OperationMonitoring_GroupHeading", resourceCulture);
            }
        }

        public static string ParameterizeUi_ProcessAlarms_GroupHeading {
            get {
                return ResourceManager.GetString("ParameterizeUi_ProcessAlarms_GroupHeading", resourceCulture);
            }
        }

        public static string ParameterizeUi_RelayOutput_GroupHeading {
            get {
                return ResourceManager.GetString("ParameterizeUi_RelayOutput_GroupHeading", resourceCulture);
            }
        }
    }
}
