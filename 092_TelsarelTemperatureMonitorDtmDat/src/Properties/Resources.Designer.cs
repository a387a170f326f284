namespace Telsarel.TemperatureMonitor.Dtm.DataAccess.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Telsarel.TemperatureMonitor.Dtm.DataAccess.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }
        
        /// <summary>
        ///   Looks up the data model (XML) of the DTM.
        /// </summary>
        internal static string DataModel {
            get { return ResourceManager.GetString("DataModel", resourceCulture); }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The value „{0}“ must be greater than or equal to the value „{1}“.
        /// </summary>
        internal static string AlarmUpperLimit_LT_AlarmLowerLimit_Validation {
            get { return ResourceManager.GetString("AlarmUpperLimit_LT_AlarmLowerLimit_Validation", resourceCulture); }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The value „{0}“ must be less than or equal to the value „{1}“.
        /// </summary>
        internal static string AlarmLowerLimit_GT_AlarmUpperLimit_Validation {
            get { return ResourceManager.GetString("AlarmLowerLimit_GT_AlarmUpperLimit_Validation", resourceCulture); }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The values „{1}“ and „{2}“ must lie at least {0} apart.
        /// </summary>
        internal static string UpperAndLowerLimitDifferenceValidationMessage {
            get { return ResourceManager.GetString("UpperAndLowerLimitDifferenceValidationMessage", resourceCulture); }
        }
    }
}
