namespace Telsarel.Dtm.Act20cGwt1.Shared.Resources {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen vorzunehmen, bearbeiten Sie die ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class BusinessLogicResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal BusinessLogicResources() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telsarel.Dtm.Act20cGwt1.Shared.Resources.BusinessLogicResources", typeof(BusinessLogicResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen
        ///   Threads für alle Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Channel ähnelt.
        /// </summary>
        public static string ChildCommunication_InRailBusChannel_Label {
            get {
                return ResourceManager.GetString("ChildCommunication_InRailBusChannel_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Post-communication errors &quot;duplicate hardware address&quot; ähnelt.
        /// </summary>
        public static string Diagnosis_Gateway_DuplicateAddresses_Details {
            get {
                return ResourceManager.GetString("Diagnosis_Gateway_DuplicateAddresses_Details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gateway reports an unexpected warning or error condition ähnelt.
        /// </summary>
        public static string Diagnosis_Gateway_GatewayFault_Details {
            get {
                return ResourceManager.GetString("Diagnosis_Gateway_GatewayFault_Details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Post-communication errors &quot;invalid module type or fieldbus mismatch&quot; by the gateway ähnelt.
        /// </summary>
        public static string Diagnosis_Gateway_InvalidCCDevice_Details {
            get {
                return ResourceManager.GetString("Diagnosis_Gateway_InvalidCCDevice_Details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die After CW stop device reports a mismatch of the total configuration ähnelt.
        /// </summary>
        public static string Diagnosis_Gateway_MissingCCDevice_Details {
            get {
                return ResourceManager.GetString("Diagnosis_Gateway_MissingCCDevice_Details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die After CW stop device reports a mismatch of the total configuration ähnelt.
        /// </summary>
        public static string Diagnosis_Gateway_NewCCDevice_Details {
            get {
                return ResourceManager.GetString("Diagnosis_Gateway_NewCCDevice_Details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Post-communication errors &quot;duplicate module address&quot; ähnelt.
        /// </summary>
        public static string Diagnosis_Station_DuplicateAddress_Details {
            get {
                return ResourceManager.GetString("Diagnosis_Station_DuplicateAddress_Details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Post-communication errors &quot;invalid module type or fieldbus mismatch&quot; at the device ähnelt.
        /// </summary>
        public static string Diagnosis_Station_InvalidCCDevice_Details {
            get {
                return ResourceManager.GetString("Diagnosis_Station_InvalidCCDevice_Details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gateway reports a mismatch of the total configuration ähnelt.
        /// </summary>
        public static string Diagnosis_Station_MissingCCDevice_Details {
            get {
                return ResourceManager.GetString("Diagnosis_Station_MissingCCDevice_Details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gateway reports a mismatch of the total configuration ähnelt.
        /// </summary>
        public static string Diagnosis_Station_NewCCDevice_Details {
            get {
                return ResourceManager.GetString("Diagnosis_Station_NewCCDevice_Details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Restart the CW bus only if the station really requires an update after you have confirmed the changes of its module configuration ähnelt.
        /// </summary>
        public static string Diagnosis_UpdateStationConfigurationCommand_Description {
            get {
                return ResourceManager.GetString("Diagnosis_UpdateStationConfigurationCommand_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Update the module configuration in the gateway… ähnelt.
        /// </summary>
        public static string Diagnosis_UpdateStationConfigurationCommand_Label {
            get {
                return ResourceManager.GetString("Diagnosis_UpdateStationConfigurationCommand_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Save table to file… ähnelt.
        /// </summary>
        public static string ExportToFile {
            get {
                return ResourceManager.GetString("ExportToFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Update device firmware – device locked ähnelt.
        /// </summary>
        public static string FirmwareUpdateDeviceLockCaption {
            get {
                return ResourceManager.GetString("FirmwareUpdateDeviceLockCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The device is currently locked by another user/client. The firmware update cannot be performed at the moment. Please wait until the operation in place is completed or force release by the configured password: ähnelt.
        /// </summary>
        public static string FirmwareUpdateDeviceLockMessage {
            get {
                return ResourceManager.GetString("FirmwareUpdateDeviceLockMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Firmware Update Error ähnelt.
        /// </summary>
        public static string FirmwareUpdateErrorCaption {
            get {
                return ResourceManager.GetString("FirmwareUpdateErrorCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The firmware update failed with a generic error. Please check the FDT protocol output for details. ähnelt.
        /// </summary>
        public static string FirmwareUpdateErrorMessage {
            get {
                return ResourceManager.GetString("FirmwareUpdateErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Firmware update in progress ähnelt.
        /// </summary>
        public static string FirmwareUpdateInProgress {
            get {
                return ResourceManager.GetString("FirmwareUpdateInProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Invalid image file caption ähnelt.
        /// </summary>
        public static string FirmwareUpdateInvalidImageFileCaption {
            get {
                return ResourceManager.GetString("FirmwareUpdateInvalidImageFileCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The selected file is not a valid firmware update file. ähnelt.
        /// </summary>
        public static string FirmwareUpdateInvalidImageFileMessage {
            get {
                return ResourceManager.GetString("FirmwareUpdateInvalidImageFileMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Save table to file... ähnelt.
        /// </summary>
        public static string Function_ExportModbusTable_Label {
            get {
                return ResourceManager.GetString("Function_ExportModbusTable_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Data format changed caption ähnelt.
        /// </summary>
        public static string InfoMessage_DataFormatChangedDevice_Caption {
            get {
                return ResourceManager.GetString("InfoMessage_DataFormatChangedDevice_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die This device has been configured with an incompatible data format version. Please check the device configuration. If your new project is compatible with the data format version of GWT-1/ACT20c-CW@K-MB, you have to perform a device upload to adjust the station configuration accordingly (all configurations of modules will be deleted during upload). Otherwise you have to replace this gateway by a newer version (data format version: 1.5.0.3 or greater). ähnelt.
        /// </summary>
        public static string InfoMessage_DataFormatChangedDevice_Message {
            get {
                return ResourceManager.GetString("InfoMessage_DataFormatChangedDevice_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Data format changed caption ähnelt.
        /// </summary>
        public static string InfoMessage_DataFormatChangedOffline_Caption {
            get {
                return ResourceManager.GetString("InfoMessage_DataFormatChangedOffline_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die This project has been configured with an incompatible data format version. Please check the device configuration. If your project is compatible with the data format version of GWT-1/ACT20c-CW@K-MB, you have to perform a device upload to adjust the station configuration accordingly (all configurations of modules will be deleted during upload). Otherwise you have to migrate this project by a newer version (data format version: 1.5.0.3 or greater). ähnelt.
        /// </summary>
        public static string InfoMessage_DataFormatChangedOffline_Message {
            get {
                return ResourceManager.GetString("InfoMessage_DataFormatChangedOffline_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pending Network Settings Caption ähnelt.
        /// </summary>
        public static string InfoMessage_PendingNetworkSettingsReset_Caption {
            get {
                return ResourceManager.GetString("InfoMessage_PendingNetworkSettingsReset_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The device stores a set of new network parameters. Restart the device to activate... ähnelt.
        /// </summary>
        public static string InfoMessage_PendingNetworkSettingsReset_Message {
            get {
                return ResourceManager.GetString("InfoMessage_PendingNetworkSettingsReset_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fehler beim Herstellen der Kommunikation zum Gerät ähnelt.
        /// </summary>
        public static string LocalizeDeviceUi_CommunicationError {
            get {
                return ResourceManager.GetString("LocalizeDeviceUi_CommunicationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {=OrderNumber} ähnelt.
        /// </summary>
        public static string OrderNumber_Value {
            get {
                return ResourceManager.GetString("OrderNumber_Value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Saving Table to File failed ähnelt.
        /// </summary>
        public static string SaveToFileFailed {
            get {
                return ResourceManager.GetString("SaveToFileFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Table was succesfully save to: ähnelt.
        /// </summary>
        public static string SaveToFileSuccessful {
            get {
                return ResourceManager.GetString("SaveToFileSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Localize device… ähnelt.
        /// </summary>
        public static string UiFunction_LocalizeDevice_Label {
            get {
                return ResourceManager.GetString("UiFunction_LocalizeDevice_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Update the module configuration in the gateway… ähnelt.
        /// </summary>
        public static string UiFunction_UpdateStationConfig_Label {
            get {
                return ResourceManager.GetString("UiFunction_UpdateStationConfig_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unknown ähnelt.
        /// </summary>
        public static string UnknownModuleType {
            get {
                return ResourceManager.GetString("UnknownModuleType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Module configuration changed ähnelt.
        /// </summary>
        public static string UpdateStationConfig_ModuleConfigurationChanged {
            get {
                return ResourceManager.GetString("UpdateStationConfig_ModuleConfigurationChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Module has been removed ähnelt.
        /// </summary>
        public static string UpdateStationConfig_ModuleRemoved {
            get {
                return ResourceManager.GetString("UpdateStationConfig_ModuleRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Module has been removed by the physical station ähnelt.
        /// </summary>
        public static string UpdateStationConfig_ModuleRemoved_Details {
            get {
                return ResourceManager.GetString("UpdateStationConfig_ModuleRemoved_Details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Module type has changed ähnelt.
        /// </summary>
        public static string UpdateStationConfig_ModuleTypeChanged {
            get {
                return ResourceManager.GetString("UpdateStationConfig_ModuleTypeChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The new module type might have changed the underlying protocol. ähnelt.
        /// </summary>
        public static string UpdateStationConfig_ModuleTypeChanged_Details {
            get {
                return ResourceManager.GetString("UpdateStationConfig_ModuleTypeChanged_Details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die New module has been added ähnelt.
        /// </summary>
        public static string UpdateStationConfig_NewModuleAdded {
            get {
                return ResourceManager.GetString("UpdateStationConfig_NewModuleAdded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SubnetMask is invalid ähnelt.
        /// </summary>
        public static string ValidationMessage_InvalidSubnetMask {
            get {
                return ResourceManager.GetString("ValidationMessage_InvalidSubnetMask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Value is not an IP V4 address! ähnelt.
        /// </summary>
        public static string ValidationMessage_NotIpV4 {
            get {
                return ResourceManager.GetString("ValidationMessage_NotIpV4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Value is out of range ähnelt.
        /// </summary>
        public static string ValidationMessage_OutOfRange {
            get {
                return ResourceManager.GetString("ValidationMessage_OutOfRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Maximum allowed length for the string is {0} ähnelt.
        /// </summary>
        public static string ValidationMessage_StringTooLong {
            get {
                return ResourceManager.GetString("ValidationMessage_StringTooLong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Invalid string. IP address format is X.X.X.X! ähnelt.
        /// </summary>
        public static string ValidationMessage_WrongIpAddressFormat {
            get {
                return ResourceManager.GetString("ValidationMessage_WrongIpAddressFormat", resourceCulture);
            }
        }
    }
}
