namespace Telsarel.Dtm.TorteVo.Shared.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ValidationMessages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ValidationMessages() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telsarel.Dtm.TorteVo.Shared.Resources.ValidationMessages", typeof(ValidationMessages).Assembly);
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

        public static string AlarmHighValidationMessage_Part1 {
            get {
                return ResourceManager.GetString("AlarmHighValidationMessage_Part1", resourceCulture);
            }
        }
        
        public static string AlarmLowValidationMessage_Part1 {
            get {
                return ResourceManager.GetString("AlarmLowValidationMessage_Part1", resourceCulture);
            }
        }
        
        public static string AlarmWindowHighValidationMessage {
            get {
                return ResourceManager.GetString("AlarmWindowHighValidationMessage", resourceCulture);
            }
        }
        
        public static string AlarmWindowLowValidationMessage {
            get {
                return ResourceManager.GetString("AlarmWindowLowValidationMessage", resourceCulture);
            }
        }
        
        public static string HysteresisCorrectMessage_Part1 {
            get {
                return ResourceManager.GetString("HysteresisCorrectMessage_Part1", resourceCulture);
            }
        }
        
        public static string HysteresisCorrectRangeMessage_Part1 {
            get {
                return ResourceManager.GetString("HysteresisCorrectRangeMessage_Part1", resourceCulture);
            }
        }
        
        public static string HysteresisCorrectRangeMessage_Part2 {
            get {
                return ResourceManager.GetString("HysteresisCorrectRangeMessage_Part2", resourceCulture);
            }
        }
        
        public static string MinimumDifference {
            get {
                return ResourceManager.GetString("MinimumDifference", resourceCulture);
            }
        }
        
        public static string MinimumDifference_Part2 {
            get {
                return ResourceManager.GetString("MinimumDifference_Part2", resourceCulture);
            }
        }
        
        public static string MinimumHysteresis {
            get {
                return ResourceManager.GetString("MinimumHysteresis", resourceCulture);
            }
        }
        
        public static string MinMaxValidation {
            get {
                return ResourceManager.GetString("MinMaxValidation", resourceCulture);
            }
        }
        
        public static string MinMaxValidation_Part2 {
            get {
                return ResourceManager.GetString("MinMaxValidation_Part2", resourceCulture);
            }
        }
        
        public static string ParameterSpecificMinMaxValidation_Part1 {
            get {
                return ResourceManager.GetString("ParameterSpecificMinMaxValidation_Part1", resourceCulture);
            }
        }
        
        public static string ParameterSpecificMinMaxValidation_Part2 {
            get {
                return ResourceManager.GetString("ParameterSpecificMinMaxValidation_Part2", resourceCulture);
            }
        }
        
        public static string ParameterSpecificMinMaxValidation_Part3 {
            get {
                return ResourceManager.GetString("ParameterSpecificMinMaxValidation_Part3", resourceCulture);
            }
        }
        
        public static string ParameterSpecificMinMaxValidationDeutschSpecific_Part1 {
            get {
                return ResourceManager.GetString("ParameterSpecificMinMaxValidationDeutschSpecific_Part1", resourceCulture);
            }
        }
        
        public static string StringLengthValidation_Part1 {
            get {
                return ResourceManager.GetString("StringLengthValidation_Part1", resourceCulture);
            }
        }
        
        public static string StringLengthValidation_Part2 {
            get {
                return ResourceManager.GetString("StringLengthValidation_Part2", resourceCulture);
            }
        }
        
        public static string To {
            get {
                return ResourceManager.GetString("To", resourceCulture);
            }
        }
    }
}
