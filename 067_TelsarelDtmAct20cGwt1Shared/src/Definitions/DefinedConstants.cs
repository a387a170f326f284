namespace Telsarel.Dtm.Act20cGwt1.Shared.Definitions
{
    /// <summary>
    /// Defines all constant values the device has.
    /// </summary>
    public static class DefinedConstants
    {
        #region Device Specific Values
        /// <summary>
        /// Function ids are fixed numbers shared with callers that look functions up by id; each
        /// must stay unique, and 106 is not assigned here, so a renumbered or reused id would reach
        /// a different function.
        /// </summary>
        public const int UpdateStationConfigurationDialogFunctionId = 101;
        public const int UpdateStationConfigurationCommandFunctionId = 102;
        public const int RestoreFactoryDefaultsDialogFunctionId = 103;
        public const int FirmwareUpdateFunctionId = 104;
        public const int LocalizeDeviceFunctionId = 105;
        public const int ExportModbusTableCommandFunctionId = 107;

        /// <summary>
        /// Gets the device image path.
        /// </summary>
        public const string DeviceImagePath = @"pack://application:,,,/Telsarel.Dtm.Act20cGwt1.Gui;component/Images/device.png";

        /// <summary>
        /// Gets the In-Rail-Bus channel id.
        /// </summary>
        public const string InRailBusChannelId = "In-Rail-Bus";
        #endregion
    }
}
