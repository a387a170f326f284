namespace Telsarel.Dtm.TorteVo.Shared.Resources {
    /// <summary>
    ///   The headings of the parameter screens' groups (read by ScreenDefinitions).
    /// </summary>
    public class GroupHeadings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal GroupHeadings() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Telsarel.Dtm.TorteVo.Shared.Resources.GroupHeadings", typeof(GroupHeadings).Assembly);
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

        public static string RelayOutput1GroupHeading {
            get {
                return ResourceManager.GetString("RelayOutput1GroupHeading", resourceCulture);
            }
        }

        public static string RelayOutput2GroupHeading {
            get {
                return ResourceManager.GetString("RelayOutput2GroupHeading", resourceCulture);
            }
        }

        public static string OtherAlarmSettingsGroupHeading {
            get {
                return ResourceManager.GetString("OtherAlarmSettingsGroupHeading", resourceCulture);
            }
        }

        public static string TerminalConnectionsGroupHeading {
            get {
                return ResourceManager.GetString("TerminalConnectionsGroupHeading", resourceCulture);
            }
        }
    }
}
