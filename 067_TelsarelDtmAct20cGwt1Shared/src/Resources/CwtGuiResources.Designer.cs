namespace Telsarel.Dtm.Act20cGwt1.Shared.Resources {
    using System;
    
    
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
    public class CwtGuiResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CwtGuiResources() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telsarel.Dtm.Act20cGwt1.Shared.Resources.CwtGuiResources", typeof(CwtGuiResources).Assembly);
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Cancel ähnelt.
        /// </summary>
        public static string Cancel_Button_Label {
            get {
                return ResourceManager.GetString("Cancel_Button_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Confirmation ähnelt.
        /// </summary>
        public static string DeviceLockState_MessageBox_Caption {
            get {
                return ResourceManager.GetString("DeviceLockState_MessageBox_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Click OK to continue the work. Please check with the operator which mode should take. ähnelt.
        /// </summary>
        public static string DeviceLockState_MessageBox_MessageBox_Text {
            get {
                return ResourceManager.GetString("DeviceLockState_MessageBox_MessageBox_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Device Version: ähnelt.
        /// </summary>
        public static string DeviceVersion {
            get {
                return ResourceManager.GetString("DeviceVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gateway status ähnelt.
        /// </summary>
        public static string Diagnosis_GatewayTab_GwtDeviceStatus_Label {
            get {
                return ResourceManager.GetString("Diagnosis_GatewayTab_GwtDeviceStatus_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0} days, {1} hours, {2} minutes, {3} seconds ähnelt.
        /// </summary>
        public static string Diagnosis_GatewayTab_OperationTime_FormatString {
            get {
                return ResourceManager.GetString("Diagnosis_GatewayTab_OperationTime_FormatString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Show abnormal diagnostic messages only ähnelt.
        /// </summary>
        public static string Diagnosis_GatewayTab_ShowAbnormalOnly_Checkbox_Label {
            get {
                return ResourceManager.GetString("Diagnosis_GatewayTab_ShowAbnormalOnly_Checkbox_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gateway ähnelt.
        /// </summary>
        public static string Diagnosis_GatewayTab_TabLabel {
            get {
                return ResourceManager.GetString("Diagnosis_GatewayTab_TabLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Total operation time: ähnelt.
        /// </summary>
        public static string Diagnosis_GatewayTab_TotalOperationTime_Label {
            get {
                return ResourceManager.GetString("Diagnosis_GatewayTab_TotalOperationTime_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Show abnormal diagnostic messages only ähnelt.
        /// </summary>
        public static string Diagnosis_StationTab_ShowAbnormalOnly_Checkbox_Label {
            get {
                return ResourceManager.GetString("Diagnosis_StationTab_ShowAbnormalOnly_Checkbox_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Station status ähnelt.
        /// </summary>
        public static string Diagnosis_StationTab_StationStatus_Label {
            get {
                return ResourceManager.GetString("Diagnosis_StationTab_StationStatus_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Diagnosis ähnelt.
        /// </summary>
        public static string Diagnosis_StationTab_TabLabel {
            get {
                return ResourceManager.GetString("Diagnosis_StationTab_TabLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Here you have the possibility to update the device firmware. The DTM communicates with the Bootloader of the device and shows the used protocol. ähnelt.
        /// </summary>
        public static string FirmwareUpdate_Description {
            get {
                return ResourceManager.GetString("FirmwareUpdate_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Firmware Update ähnelt.
        /// </summary>
        public static string FirmwareUpdate_Label {
            get {
                return ResourceManager.GetString("FirmwareUpdate_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Yes ähnelt.
        /// </summary>
        public static string FirmwareUpdate_Protocol_MessageBox_Caption {
            get {
                return ResourceManager.GetString("FirmwareUpdate_Protocol_MessageBox_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Already existing data in gateway in remanence memory will be deleted and firmware update to new firmware version will be performed. Operation status of connected devices will be lost. Do you really want to perform firmware update? ähnelt.
        /// </summary>
        public static string FirmwareUpdate_Protocol_MessageBox_Text {
            get {
                return ResourceManager.GetString("FirmwareUpdate_Protocol_MessageBox_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Start ähnelt.
        /// </summary>
        public static string FirmwareUpdate_Start_Button_Label {
            get {
                return ResourceManager.GetString("FirmwareUpdate_Start_Button_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Note: If you leave this dialog before the firmware update is not complete, device can become unusable... ähnelt.
        /// </summary>
        public static string FirmwareUpdate_Warning {
            get {
                return ResourceManager.GetString("FirmwareUpdate_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Device has version number ähnelt.
        /// </summary>
        public static string FirmwareUpdateDeviceVersion_Label {
            get {
                return ResourceManager.GetString("FirmwareUpdateDeviceVersion_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Firmware update files (*.bic)|*.bic|All files (*.*)|*.* ähnelt.
        /// </summary>
        public static string FirmwareUpdateFilter {
            get {
                return ResourceManager.GetString("FirmwareUpdateFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Information ähnelt.
        /// </summary>
        public static string FirmwareUpdateFinish_Protocol_MessageBox_Caption {
            get {
                return ResourceManager.GetString("FirmwareUpdateFinish_Protocol_MessageBox_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Firmware update successfully completed. Turn off power supply. In order for the device to properly apply the settings, please re establish the power. Click OK to continue the work. ähnelt.
        /// </summary>
        public static string FirmwareUpdateFinish_Protocol_MessageBox_Text {
            get {
                return ResourceManager.GetString("FirmwareUpdateFinish_Protocol_MessageBox_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die New image file ähnelt.
        /// </summary>
        public static string FirmwareUpdateImage_Label {
            get {
                return ResourceManager.GetString("FirmwareUpdateImage_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Load ähnelt.
        /// </summary>
        public static string Load_Button_Label {
            get {
                return ResourceManager.GetString("Load_Button_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Identify ähnelt.
        /// </summary>
        public static string Localization_Description {
            get {
                return ResourceManager.GetString("Localization_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die OK ähnelt.
        /// </summary>
        public static string OK_Button_Label {
            get {
                return ResourceManager.GetString("OK_Button_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die You are about to set the device to the factory reset status. Click OK to proceed or Cancel to abort. ähnelt.
        /// </summary>
        public static string RestoreFactoryDefaults_BodyText {
            get {
                return ResourceManager.GetString("RestoreFactoryDefaults_BodyText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die After the reset, the device has the same functionality as delivered ähnelt.
        /// </summary>
        public static string RestoreFactoryDefaults_Checkbox_AllSettings_Description {
            get {
                return ResourceManager.GetString("RestoreFactoryDefaults_Checkbox_AllSettings_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die All Settings. Resets all configurable settings of the device to the default ähnelt.
        /// </summary>
        public static string RestoreFactoryDefaults_Checkbox_AllSettings_Label {
            get {
                return ResourceManager.GetString("RestoreFactoryDefaults_Checkbox_AllSettings_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die After the reset, the device will restart and begin to work with the default settings ähnelt.
        /// </summary>
        public static string RestoreFactoryDefaults_Checkbox_NetworkSettings_Description {
            get {
                return ResourceManager.GetString("RestoreFactoryDefaults_Checkbox_NetworkSettings_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Network Settings Resets the device Network Settings (for GWTNT version only) ähnelt.
        /// </summary>
        public static string RestoreFactoryDefaults_Checkbox_NetworkSettings_Label {
            get {
                return ResourceManager.GetString("RestoreFactoryDefaults_Checkbox_NetworkSettings_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Note: The EtherNet/IP and PROFINET settings may be restored to default value only while the device is not under any Master supervision. Click OK to continue the work. ähnelt.
        /// </summary>
        public static string RestoreFactoryDefaults_Hint {
            get {
                return ResourceManager.GetString("RestoreFactoryDefaults_Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please select which set of settings you would like to restore... ähnelt.
        /// </summary>
        public static string RestoreFactoryDefaults_Line1 {
            get {
                return ResourceManager.GetString("RestoreFactoryDefaults_Line1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Start ähnelt.
        /// </summary>
        public static string Start_Button_Label {
            get {
                return ResourceManager.GetString("Start_Button_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stop ähnelt.
        /// </summary>
        public static string Stop_Button_Label {
            get {
                return ResourceManager.GetString("Stop_Button_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Terminal connections ähnelt.
        /// </summary>
        public static string TerminalConnecitons_Label {
            get {
                return ResourceManager.GetString("TerminalConnecitons_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Curent connection ähnelt.
        /// </summary>
        public static string TerminalConnection_Header {
            get {
                return ResourceManager.GetString("TerminalConnection_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The configuration of following connected stations does not match the actual module configuration for these stations: ähnelt.
        /// </summary>
        public static string UpdateStationConfigDialog_BodyText {
            get {
                return ResourceManager.GetString("UpdateStationConfigDialog_BodyText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Position ähnelt.
        /// </summary>
        public static string UpdateStationConfigDialog_ColumnHeading_Address {
            get {
                return ResourceManager.GetString("UpdateStationConfigDialog_ColumnHeading_Address", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Changes ähnelt.
        /// </summary>
        public static string UpdateStationConfigDialog_ColumnHeading_Changes {
            get {
                return ResourceManager.GetString("UpdateStationConfigDialog_ColumnHeading_Changes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Module type ähnelt.
        /// </summary>
        public static string UpdateStationConfigDialog_ColumnHeading_ModuleType {
            get {
                return ResourceManager.GetString("UpdateStationConfigDialog_ColumnHeading_ModuleType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Detected changes ähnelt.
        /// </summary>
        public static string UpdateStationConfigDialog_Datagrid_Label {
            get {
                return ResourceManager.GetString("UpdateStationConfigDialog_Datagrid_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Display changes ähnelt.
        /// </summary>
        public static string UpdateStationConfigDialog_DisplayChanges_Label {
            get {
                return ResourceManager.GetString("UpdateStationConfigDialog_DisplayChanges_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die --- ähnelt.
        /// </summary>
        public static string UpdateStationConfigDialog_EmptyCellContent {
            get {
                return ResourceManager.GetString("UpdateStationConfigDialog_EmptyCellContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Do you want to update the module configuration in the gateway accordingly? ähnelt.
        /// </summary>
        public static string UpdateStationConfigDialog_Line1 {
            get {
                return ResourceManager.GetString("UpdateStationConfigDialog_Line1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die No changes detected. Gateway and stations are in sync. ähnelt.
        /// </summary>
        public static string UpdateStationConfigDialog_StationInSync {
            get {
                return ResourceManager.GetString("UpdateStationConfigDialog_StationInSync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fehler ähnelt.
        /// </summary>
        public static string UpdateStationConfiguration_UpdateFailed_MessageBox_Caption {
            get {
                return ResourceManager.GetString("UpdateStationConfiguration_UpdateFailed_MessageBox_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Update failed! ähnelt.
        /// </summary>
        public static string UpdateStationConfiguration_UpdateFailed_MessageBox_Text {
            get {
                return ResourceManager.GetString("UpdateStationConfiguration_UpdateFailed_MessageBox_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Updating module configuration... ähnelt.
        /// </summary>
        public static string UpdateStationConfigurationUi_ProgressInfoText {
            get {
                return ResourceManager.GetString("UpdateStationConfigurationUi_ProgressInfoText", resourceCulture);
            }
        }
    }
}
