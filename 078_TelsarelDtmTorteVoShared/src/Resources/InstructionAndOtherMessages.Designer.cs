namespace Telsarel.Dtm.TorteVo.Shared.Resources {
    /// <summary>
    ///   Instructions and messages shown to the user.
    /// </summary>
    public class InstructionAndOtherMessages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal InstructionAndOtherMessages() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Telsarel.Dtm.TorteVo.Shared.Resources.InstructionAndOtherMessages", typeof(InstructionAndOtherMessages).Assembly);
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

        public static string DeviceOrderNumber_Value {
            get {
                return ResourceManager.GetString("DeviceOrderNumber_Value", resourceCulture);
            }
        }

        public static string ErrorMessage_ConnectionIssues {
            get {
                return ResourceManager.GetString("ErrorMessage_ConnectionIssues", resourceCulture);
            }
        }

        public static string ErrorMessageBoxCaption {
            get {
                return ResourceManager.GetString("ErrorMessageBoxCaption", resourceCulture);
            }
        }
    }
}
