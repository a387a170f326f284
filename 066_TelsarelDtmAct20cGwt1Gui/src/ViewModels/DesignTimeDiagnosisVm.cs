/*
 * Builds a fixed sample GwtDiagnosisData and pushes it through the normal DiagnosisVm.Update path,
 * so the gateway tab, the station tab and the LEDs all show populated values without a device
 * component. The base constructor receives null, so the identification area keeps the visibility
 * it got from the factory and the child view models get no component for commands.
 */
namespace Telsarel.Dtm.Act20cGwt1.Gui.ViewModels
{
    using Cynorix.Dtm;
    using Shared.Definitions.Enumerations;
    using Shared.Messages;

    /// <summary>
    /// This ViewModel is only to be used to give the WPF Designer some sample data.
    /// </summary>
    internal class DesignTimeDiagnosisVm : DiagnosisVm
    {
        /// <summary>
        /// The sample exercises several display branches. Its one active Maintenance item maps to
        /// the MaintenanceRequiredActive icon and passes the default abnormal-only filter. Its 200
        /// operation hours format as 8 days and 8 hours.
        /// </summary>
        private static GwtDiagnosisData CreateDiagnosisData()
        {
            return new GwtDiagnosisData
            {
                DiagnosisInfo = new Common.BusinessLogic.Messages.DeviceDiagnosisInfo
                {
                    DeviceStatusFlag = StatusFlag.Maintenance,
                    DiagnosisItems = new[]
                    {
                        new Common.BusinessLogic.Messages.DiagnosisItem
                        {
                            ConfiguredStatusFlag = StatusFlag.Maintenance,
                            IsActive = true,
                            Group = "Configuration",
                            Label = "New Module",
                            TextBody = "The text body.",
                        },
                    },
                },
                StationDiagnosisInfo = new StationDiagnosisInfo
                {
                    StationStatusFlag = StatusFlag.FunctionCheck,
                    Modules = new[]
                    {
                        new ModuleDiagnosisItem
                        {
                            // Addresses 1 and 4 (InvalidCCDevice) and address 2 (NewCCDevice)
                            // count as abnormal and show error text. Address 3 (DiagnosisEnabled)
                            // is normal and shows its tag and type. Address 1 is labelled
                            // "Gateway:", and its tag and type are hidden because its status
                            // produces an error description.
                            DeviceStatus = NE107CCDeviceStatus.InvalidCCDevice,
                            Address = 1,
                            DeviceTag = "MY GWT",
                            DeviceType = "The gateway Device Type",
                        },
                        new ModuleDiagnosisItem
                        {
                            DeviceStatus = NE107CCDeviceStatus.NewCCDevice,
                            Address = 2,
                            DetailedText = "Here is the detailed text.",
                        },
                        new ModuleDiagnosisItem
                        {
                            DeviceStatus = NE107CCDeviceStatus.DiagnosisEnabled,
                            Address = 3,
                            DeviceTag = "MY CM3",
                            DeviceType = "CM device type",
                        },
                        new ModuleDiagnosisItem
                        {
                            DeviceStatus = NE107CCDeviceStatus.InvalidCCDevice,
                            Address = 4,
                            DeviceTag = "MY CM4",
                            DeviceType = "CM device type",
                        },
                    },
                },
                LedInfo = new GwtLedInfo { PwrLed = LEDStatus.PermanentGreen, SstatLed = LEDStatus.RedGreenBlinking },
                TotalOperationHours = 200,
            };
        }

        public DesignTimeDiagnosisVm()
            : base(null)
        {
            // Update has to run after base construction because it writes into the
            // GatewayDiagnosisVm and StationDiagnosisVm that the base constructor creates.
            Update(CreateDiagnosisData());
        }
    }
}
