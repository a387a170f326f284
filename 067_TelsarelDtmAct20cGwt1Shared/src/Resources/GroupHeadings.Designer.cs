namespace Telsarel.Dtm.Act20cGwt1.Shared.Resources {
    /// <summary>
    ///   Headings of the parameter screen groups (GuiModel).
    /// </summary>
    public class GroupHeadings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal GroupHeadings() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Telsarel.Dtm.Act20cGwt1.Shared.Resources.GroupHeadings", typeof(GroupHeadings).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string ParameterizeUI_Identification_GroupHeading {
            get {
                return ResourceManager.GetString("ParameterizeUI_Identification_GroupHeading", resourceCulture);
            }
        }

        public static string ParameterizeUI_Network_GroupHeading {
            get {
                return ResourceManager.GetString("ParameterizeUI_Network_GroupHeading", resourceCulture);
            }
        }

        public static string ParameterizeUI_DiagnosisSettings_GroupHeading {
            get {
                return ResourceManager.GetString("ParameterizeUI_DiagnosisSettings_GroupHeading", resourceCulture);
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
    }
}
