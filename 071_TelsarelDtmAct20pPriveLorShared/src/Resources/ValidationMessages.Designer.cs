namespace Telsarel.Dtm.Act20pPriveLor.Shared.Resources {
    /// <summary>
    ///   The validation messages of the parameter checks (read by the BusinessLogic's validation implementation).
    /// </summary>
    public class ValidationMessages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ValidationMessages() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Telsarel.Dtm.Act20pPriveLor.Shared.Resources.ValidationMessages", typeof(ValidationMessages).Assembly);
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

        public static string StringLengthValidation {
            get {
                return ResourceManager.GetString("StringLengthValidation", resourceCulture);
            }
        }

        public static string ParameterSpecificMinMaxValidation {
            get {
                return ResourceManager.GetString("ParameterSpecificMinMaxValidation", resourceCulture);
            }
        }

        public static string ParameterSpecificComparisionValidation {
            get {
                return ResourceManager.GetString("ParameterSpecificComparisionValidation", resourceCulture);
            }
        }

        public static string ParameterSpecificComparisionValidationLesser {
            get {
                return ResourceManager.GetString("ParameterSpecificComparisionValidationLesser", resourceCulture);
            }
        }

        public static string ParameterSpecificMinSpanValidation {
            get {
                return ResourceManager.GetString("ParameterSpecificMinSpanValidation", resourceCulture);
            }
        }

        public static string ValidationMinimumValue {
            get {
                return ResourceManager.GetString("ValidationMinimumValue", resourceCulture);
            }
        }

        public static string UserDefinedTransferFunctionValidationValues {
            get {
                return ResourceManager.GetString("UserDefinedTransferFunctionValidationValues", resourceCulture);
            }
        }

        public static string UserDefinedTransferFunctionValidationMandatoryValues {
            get {
                return ResourceManager.GetString("UserDefinedTransferFunctionValidationMandatoryValues", resourceCulture);
            }
        }
    }
}
