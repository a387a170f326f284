/*
 * Read-only view model over one ModuleDiagnosisItem in the station diagnosis list. It derives a
 * label from the address and an error description from the device status, and it hides the tag and
 * device type whenever an error description exists. Second-level commands are wrapped once in the
 * constructor. The other properties read the wrapped item on each access and raise no change
 * notifications.
 */
namespace Telsarel.Dtm.Act20cGwt1.Gui.ViewModels
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using Shared.Definitions.Enumerations;
    using Shared.Resources;
    using Shared.Messages;
    using Common.Gui.UiFunctions;
    using Common.TapApm.TapDtmComponent;
    using SydaRio.DtmManager.Gui.ViewModel;

    internal class ModuleDiagnosisItemVm : ViewModelElement
    {
        private readonly ModuleDiagnosisItem _diagnosisItem;

        public ModuleDiagnosisItemVm(ModuleDiagnosisItem diagnosisItem, IUserInterfaceFunctionComponentAsync component)
        {
            _diagnosisItem = diagnosisItem;

            if (diagnosisItem.SecondLevelCommands != null)
            {
                // Each command's Label is passed as both its label and its description. When the
                // item has no second-level commands, SecondLevelCommands stays null rather than
                // empty.
                var fromDtm = diagnosisItem.SecondLevelCommands.Select(item => new CommandVm(item.Id, item.Label, item.Label, component));
                SecondLevelCommands = new ObservableCollection<CommandVm>(fromDtm);
            }
        }

        public bool IsAbnormal
        {
            get
            {
                // DiagnosisDisabled counts as normal, like DiagnosisEnabled.
                return _diagnosisItem.DeviceStatus != NE107CCDeviceStatus.DiagnosisEnabled
                       && _diagnosisItem.DeviceStatus != NE107CCDeviceStatus.DiagnosisDisabled;
            }
        }

        public NE107CCDeviceStatus DeviceStatus
        {
            get { return _diagnosisItem.DeviceStatus; }
        }

        public string Label
        {
            // Address 1 is shown as "Gateway:". Any other address is shown as, for example,
            // "Module 3:".
            get { return _diagnosisItem.Address != 1 ? $"Module {_diagnosisItem.Address:D}:" : "Gateway:"; }
        }

        public string Tag
        {
            // Returns null whenever ErrorDescription is non-null, so a module with, say,
            // InvalidCCDevice shows its error text instead of its tag. DeviceType follows the same
            // rule.
            get { return ErrorDescription != null ? null : _diagnosisItem.DeviceTag; }
        }

        public string DeviceType
        {
            get { return ErrorDescription != null ? null : _diagnosisItem.DeviceType; }
        }

        public string ErrorDescription
        {
            get
            {
                // Only these four statuses produce text. Every other status, including both
                // diagnosis states, yields null, which lets the tag and type show.
                switch (DeviceStatus)
                {
                    case NE107CCDeviceStatus.MissingCCDevice:
                        return Enums.NE107CCDeviceStatus_MissingCCDevice_Label;
                    case NE107CCDeviceStatus.InvalidCCDevice:
                        return Enums.NE107CCDeviceStatus_InvalidCCDevice_Label;
                    case NE107CCDeviceStatus.NewCCDevice:
                        return Enums.NE107CCDeviceStatus_NewCCDevice_Label;
                    case NE107CCDeviceStatus.DuplicateAddress:
                        return Enums.NE107CCDeviceStatus_DuplicateAddress_Label;
                    default:
                        return null;
                }
            }
        }

        public string Details
        {
            get { return _diagnosisItem.DetailedText; }
        }

        public CommandVm FirstLevelCommand
        {
            // Always null, so no first-level command is offered for modules.
            get { return null; }
        }

        public ObservableCollection<CommandVm> SecondLevelCommands { get; private set; }
    }
}
