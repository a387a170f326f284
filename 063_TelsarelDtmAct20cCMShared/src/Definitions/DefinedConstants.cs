namespace Telsarel.Dtm.Act20cCM.Shared.Definitions
{
    /// <summary>
    /// Function ids for the reset dialogs and WPF pack URIs for the device preview images. The
    /// images resolve only while Telsarel.Dtm.Act20cCM.Gui carries them as resources at
    /// Images/device.png and Images/deviceCml.png.
    /// </summary>
    public static class DefinedConstants
    {
        /// <summary>
        /// Defines the function id for Factory reset device dialog.
        /// </summary>
        public const int RestoreFactoryDefaultsDialogFunctionId = 103;

        /// <summary>
        /// Defines the function id for reset conditio monitoring.
        /// </summary>
        public const int ResetConditionMonitoringDialogFunctionId = 104;

        /// <summary>
        /// The image path for the preview of the device in the gui
        /// </summary>
        public const string DeviceImagePath = "pack://application:,,,/Telsarel.Dtm.Act20cCM.Gui;component/Images/device.png";

        /// <summary>
        /// The image path for the preview of the device in the gui (Cml)
        /// </summary>
        public const string DeviceImagePathCml = "pack://application:,,,/Telsarel.Dtm.Act20cCM.Gui;component/Images/deviceCml.png";
    }
}
