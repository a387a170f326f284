namespace Telsarel.Core.Properties
{
    /// <summary>The strings of this assembly, read from Resources.resx beside this file.</summary>
    public static class Resources
    {
        private static global::System.Resources.ResourceManager _resourceManager;

        public static global::System.Resources.ResourceManager ResourceManager =>
            _resourceManager ?? (_resourceManager = new global::System.Resources.ResourceManager("Telsarel.Core.Properties.Resources", typeof(Resources).Assembly));

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string ReportTemplate => ResourceManager.GetString("ReportTemplate", Culture);

        public static string ReportLabel_OfflineParameters => ResourceManager.GetString("ReportLabel_OfflineParameters", Culture);

        public static string ReportLabel_OnlineParameters => ResourceManager.GetString("ReportLabel_OnlineParameters", Culture);

        public static string Reporting_NotConnectedMessage => ResourceManager.GetString("Reporting_NotConnectedMessage", Culture);

        public static string SetDeviceAddresLabel => ResourceManager.GetString("SetDeviceAddresLabel", Culture);

        public static string SetDeviceAddressDescriptor => ResourceManager.GetString("SetDeviceAddressDescriptor", Culture);

        public static string SetHartDeviceShortAddressLabel => ResourceManager.GetString("SetHartDeviceShortAddressLabel", Culture);

        public static string SetHartDeviceShortAddressDescriptor => ResourceManager.GetString("SetHartDeviceShortAddressDescriptor", Culture);

        public static string SetIPAddressLabel => ResourceManager.GetString("SetIPAddressLabel", Culture);

        public static string SetIPAddressDescriptor => ResourceManager.GetString("SetIPAddressDescriptor", Culture);

        public static string SetModuleSlotNumberLabel => ResourceManager.GetString("SetModuleSlotNumberLabel", Culture);

        public static string SetSlotNumberDescriptor => ResourceManager.GetString("SetSlotNumberDescriptor", Culture);

        public static string SetOnlineParameterReadProgressMessage => ResourceManager.GetString("SetOnlineParameterReadProgressMessage", Culture);

        public static string SetOnlineParameterSaveProgressMessage => ResourceManager.GetString("SetOnlineParameterSaveProgressMessage", Culture);

        public static string Range => ResourceManager.GetString("Range", Culture);

        public static string Scanning => ResourceManager.GetString("Scanning", Culture);

        public static string ScanProgress => ResourceManager.GetString("ScanProgress", Culture);

        public static string ScanAddress => ResourceManager.GetString("ScanAddress", Culture);

        public static string NumOfDevicesScanned => ResourceManager.GetString("NumOfDevicesScanned", Culture);

        public static string Channel => ResourceManager.GetString("Channel", Culture);

        public static string ShortAddress => ResourceManager.GetString("ShortAddress", Culture);

        public static string HartDeviceShortAddressLabel => ResourceManager.GetString("HartDeviceShortAddressLabel", Culture);

        public static string LongAddress => ResourceManager.GetString("LongAddress", Culture);

        public static string SetHartDeviceLongAddress => ResourceManager.GetString("SetHartDeviceLongAddress", Culture);

        public static string HARTStatus => ResourceManager.GetString("HARTStatus", Culture);

        public static string Current => ResourceManager.GetString("Current", Culture);

        public static string PV => ResourceManager.GetString("PV", Culture);

        public static string SV => ResourceManager.GetString("SV", Culture);

        public static string TV => ResourceManager.GetString("TV", Culture);

        public static string FV => ResourceManager.GetString("FV", Culture);

        public static string CommunicationStatus => ResourceManager.GetString("CommunicationStatus", Culture);
    }
}
