namespace Telsarel.Dtm.Act20pPriveLor.Shared.Resources {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der Option /str erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class InstructionAndOtherMessages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal InstructionAndOtherMessages() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telsarel.Dtm.Act20pPriveLor.Shared.Resources.InstructionAndOtherMessages", typeof(InstructionAndOtherMessages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abort ähnelt.
        /// </summary>
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Message box ähnelt.
        /// </summary>
        public static string ConfirmationMessageBoxCaption {
            get {
                return ResourceManager.GetString("ConfirmationMessageBoxCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unable to access device. Please check hardware connection ähnelt.
        /// </summary>
        public static string ConnectionDisturbedCheckConnection {
            get {
                return ResourceManager.GetString("ConnectionDisturbedCheckConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ACT20P-PRIVELOR ähnelt.
        /// </summary>
        public static string DeviceOrderNumber_Value {
            get {
                return ResourceManager.GetString("DeviceOrderNumber_Value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Error ähnelt.
        /// </summary>
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Big_or_Small_Endian ähnelt.
        /// </summary>
        public static string InvalidData {
            get {
                return ResourceManager.GetString("InvalidData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Big_or_Small_Endian ähnelt.
        /// </summary>
        public static string InvalidParameter {
            get {
                return ResourceManager.GetString("InvalidParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Current device settings will be overwritten with loadded data.
        ///Do you want to continue? ähnelt.
        /// </summary>
        public static string LoadDataConfirmation {
            get {
                return ResourceManager.GetString("LoadDataConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unexpected data in the configuration file found ähnelt.
        /// </summary>
        public static string LoadDataFormatError {
            get {
                return ResourceManager.GetString("LoadDataFormatError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die OK ähnelt.
        /// </summary>
        public static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Designation ähnelt.
        /// </summary>
        public static string OrderNumber_Description {
            get {
                return ResourceManager.GetString("OrderNumber_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Order number ähnelt.
        /// </summary>
        public static string OrderNumber_Label {
            get {
                return ResourceManager.GetString("OrderNumber_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Failed save to file   ähnelt.
        /// </summary>
        public static string SaveToFileFailed {
            get {
                return ResourceManager.GetString("SaveToFileFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Failed save to file     Access to the selected file is denied   ähnelt.
        /// </summary>
        public static string SaveToFileFailedAccessDenied {
            get {
                return ResourceManager.GetString("SaveToFileFailedAccessDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Save to file succesful ähnelt.
        /// </summary>
        public static string SaveToFileSuccessful {
            get {
                return ResourceManager.GetString("SaveToFileSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Serial number ähnelt.
        /// </summary>
        public static string SerialNumber {
            get {
                return ResourceManager.GetString("SerialNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Defines the input value range for the first point of the characteristic ähnelt.
        /// </summary>
        public static string TransferFunctionUserDefinedInDescription {
            get {
                return ResourceManager.GetString("TransferFunctionUserDefinedInDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die In (mA)  ähnelt.
        /// </summary>
        public static string TransferFunctionUserDefinedInLabel {
            get {
                return ResourceManager.GetString("TransferFunctionUserDefinedInLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die X1  ähnelt.
        /// </summary>
        public static string TransferFunctionUserDefinedInRangeLabel {
            get {
                return ResourceManager.GetString("TransferFunctionUserDefinedInRangeLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Load from file ähnelt.
        /// </summary>
        public static string TransferFunctionUserDefinedLoadFromFile {
            get {
                return ResourceManager.GetString("TransferFunctionUserDefinedLoadFromFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Defines the output value for the first point of the characteristic ähnelt.
        /// </summary>
        public static string TransferFunctionUserDefinedOutDescription {
            get {
                return ResourceManager.GetString("TransferFunctionUserDefinedOutDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Out (V / mA)  ähnelt.
        /// </summary>
        public static string TransferFunctionUserDefinedOutLabel {
            get {
                return ResourceManager.GetString("TransferFunctionUserDefinedOutLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Y1  ähnelt.
        /// </summary>
        public static string TransferFunctionUserDefinedOutRangeLabel {
            get {
                return ResourceManager.GetString("TransferFunctionUserDefinedOutRangeLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Transfer function ähnelt.
        /// </summary>
        public static string TransferFunctionUserDefinedRangeChart {
            get {
                return ResourceManager.GetString("TransferFunctionUserDefinedRangeChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Save as ähnelt.
        /// </summary>
        public static string TransferFunctionUserDefinedSaveAsToFile {
            get {
                return ResourceManager.GetString("TransferFunctionUserDefinedSaveAsToFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Save to file ähnelt.
        /// </summary>
        public static string TransferFunctionUserDefinedSaveToFile {
            get {
                return ResourceManager.GetString("TransferFunctionUserDefinedSaveToFile", resourceCulture);
            }
        }
    }
}
