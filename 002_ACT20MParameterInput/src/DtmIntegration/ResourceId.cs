namespace ACT20MParameterInput.DtmIntegration
{
    /// <summary>
    /// Ids of the AxView's own texts (buttons, navigation, status area) in the DTM's text
    /// resources. They lie above the DefaultStrings ids, so a text the DTM lacks shows as a marker.
    /// </summary>
    internal static class ResourceId
    {
        public const int ID_FDT_CATALOG = 1000;
        public const int ID_Buttons_Ok = 1001;
        public const int ID_Buttons_Cancel = 1002;
        public const int ID_Buttons_Apply = 1003;
        public const int ID_Navigation_Information = 1010;
        public const int ID_Navigation_Identification = 1011;
        public const int ID_Navigation_Parameters_Online = 1012;
        public const int ID_Navigation_Parameters_Offline = 1013;
        public const int ID_Navigation_Observe = 1014;
        public const int ID_Navigation_Diagnosis = 1015;
        public const int ID_Navigation_Input = 1016;
        public const int ID_Navigation_Output = 1017;
        public const int ID_Navigation_Supply_Info = 1018;
        public const int ID_Navigation_Device_Info = 1019;
        public const int ID_Status_DataSource_Locked = 1020;
        public const int ID_Status_DataSource_NotLocked = 1021;
        public const int ID_Status_DeviceDiagnosisString_Ok = 1022;
        public const int ID_Status_ParameterState_Uploading = 1023;
        public const int ID_Status_ParameterState_Downloading = 1024;
        public const int ID_Status_ParameterState_Cleared = 1025;
        public const int ID_Status_ParameterState_Ok = 1026;
    }
}
