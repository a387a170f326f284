namespace Telsarel.Dtm.TorteVo.Shared.Resources {
    /// <summary>
    ///   The labels of the DTM's functions (read by DeviceModelDefinition).
    /// </summary>
    public class UiFunctions {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal UiFunctions() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Telsarel.Dtm.TorteVo.Shared.Resources.UiFunctions", typeof(UiFunctions).Assembly);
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

        public static string SyncUiLabel {
            get {
                return ResourceManager.GetString("SyncUiLabel", resourceCulture);
            }
        }

        public static string ObserveLabel {
            get {
                return ResourceManager.GetString("ObserveLabel", resourceCulture);
            }
        }

        public static string OfflineOperationLabel {
            get {
                return ResourceManager.GetString("OfflineOperationLabel", resourceCulture);
            }
        }

        public static string OnlineOperationLabel {
            get {
                return ResourceManager.GetString("OnlineOperationLabel", resourceCulture);
            }
        }

        public static string SimulationLabel {
            get {
                return ResourceManager.GetString("SimulationLabel", resourceCulture);
            }
        }

        public static string CalibrationLabel {
            get {
                return ResourceManager.GetString("CalibrationLabel", resourceCulture);
            }
        }

        public static string ResetFactoryCalibration {
            get {
                return ResourceManager.GetString("ResetFactoryCalibration", resourceCulture);
            }
        }
    }
}
