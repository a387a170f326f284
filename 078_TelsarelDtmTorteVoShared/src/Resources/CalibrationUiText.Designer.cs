namespace Telsarel.Dtm.TorteVo.Shared.Resources
{
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die ".ResX"-Datei und führen dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class CalibrationUiText {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CalibrationUiText() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telsarel.Dtm.TorteVo.Shared.Resources.CalibrationUiText", typeof(CalibrationUiText).Assembly);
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

        public static string Calibrate {
            get {
                return ResourceManager.GetString("Calibrate", resourceCulture);
            }
        }

        public static string CalibrationFailMessage {
            get {
                return ResourceManager.GetString("CalibrationFailMessage", resourceCulture);
            }
        }

        public static string CalibrationInput {
            get {
                return ResourceManager.GetString("CalibrationInput", resourceCulture);
            }
        }

        public static string CalibrationInputDescriptionPart1 {
            get {
                return ResourceManager.GetString("CalibrationInputDescriptionPart1", resourceCulture);
            }
        }

        public static string CalibrationInputDescriptionPart2 {
            get {
                return ResourceManager.GetString("CalibrationInputDescriptionPart2", resourceCulture);
            }
        }

        public static string CalibrationInstructionHeader {
            get {
                return ResourceManager.GetString("CalibrationInstructionHeader", resourceCulture);
            }
        }

        public static string CalibrationInstructionPart1 {
            get {
                return ResourceManager.GetString("CalibrationInstructionPart1", resourceCulture);
            }
        }

        public static string CalibrationInstructionPart2 {
            get {
                return ResourceManager.GetString("CalibrationInstructionPart2", resourceCulture);
            }
        }

        public static string CalibrationInstructionPart3 {
            get {
                return ResourceManager.GetString("CalibrationInstructionPart3", resourceCulture);
            }
        }

        public static string CalibrationMessageBoxCaption {
            get {
                return ResourceManager.GetString("CalibrationMessageBoxCaption", resourceCulture);
            }
        }

        public static string CalibrationProgress {
            get {
                return ResourceManager.GetString("CalibrationProgress", resourceCulture);
            }
        }

        public static string CalibrationSuccessMessage {
            get {
                return ResourceManager.GetString("CalibrationSuccessMessage", resourceCulture);
            }
        }

        public static string CalibrationWarningMessage {
            get {
                return ResourceManager.GetString("CalibrationWarningMessage", resourceCulture);
            }
        }

        public static string ResetFactoryCalibrationFailureMessage {
            get {
                return ResourceManager.GetString("ResetFactoryCalibrationFailureMessage", resourceCulture);
            }
        }

        public static string ResetFactoryCalibrationMessageBoxCaption {
            get {
                return ResourceManager.GetString("ResetFactoryCalibrationMessageBoxCaption", resourceCulture);
            }
        }

        public static string ResetFactoryCalibrationQuestion {
            get {
                return ResourceManager.GetString("ResetFactoryCalibrationQuestion", resourceCulture);
            }
        }

        public static string ResetFactoryCalibrationSuccessMessage {
            get {
                return ResourceManager.GetString("ResetFactoryCalibrationSuccessMessage", resourceCulture);
            }
        }

        public static string ResetFactoryCalibrationText {
            get {
                return ResourceManager.GetString("ResetFactoryCalibrationText", resourceCulture);
            }
        }

        public static string ResetFactoryCalibrationWarning {
            get {
                return ResourceManager.GetString("ResetFactoryCalibrationWarning", resourceCulture);
            }
        }

        public static string ResetFactoryCancel {
            get {
                return ResourceManager.GetString("ResetFactoryCancel", resourceCulture);
            }
        }

        public static string ResetFactoryOK {
            get {
                return ResourceManager.GetString("ResetFactoryOK", resourceCulture);
            }
        }

        public static string ResetFactoryProgress {
            get {
                return ResourceManager.GetString("ResetFactoryProgress", resourceCulture);
            }
        }
    }
}
