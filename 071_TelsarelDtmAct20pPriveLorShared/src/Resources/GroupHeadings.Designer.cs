namespace Telsarel.Dtm.Act20pPriveLor.Shared.Resources {
    /// <summary>
    ///   The headings of the parameter screens' top-level groups (read by ScreenDefinitions).
    /// </summary>
    public class GroupHeadings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal GroupHeadings() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Telsarel.Dtm.Act20pPriveLor.Shared.Resources.GroupHeadings", typeof(GroupHeadings).Assembly);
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

        public static string DeviceIdentificationGroupHeading {
            get {
                return ResourceManager.GetString("DeviceIdentificationGroupHeading", resourceCulture);
            }
        }

        public static string InputSignalGroupHeading {
            get {
                return ResourceManager.GetString("InputSignalGroupHeading", resourceCulture);
            }
        }

        public static string AnalogOutputGroupHeading {
            get {
                return ResourceManager.GetString("AnalogOutputGroupHeading", resourceCulture);
            }
        }

        public static string ProcessAlarmGroupHeading {
            get {
                return ResourceManager.GetString("ProcessAlarmGroupHeading", resourceCulture);
            }
        }
    }
}
