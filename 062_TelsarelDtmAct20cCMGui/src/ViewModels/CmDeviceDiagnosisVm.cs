/*
 * View model for the device diagnosis screen. The constructor picks the front-view image from the
 * device type and rejects unknown types. Each Update call builds a new diagnosis collection and
 * wraps it in its default collection view, grouped by GroupHeading and filtered by
 * ShowAbnormalDiagnosesOnly. It also sets the status, the LEDs and the operation time text. It
 * then raises a single PropertyChanged with an empty name so that bindings re-read every property.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;
using Cynorix.Dtm;
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.Act20cCM.Configuration;
using Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations;
using Telsarel.Dtm.Act20cCM.Shared.Messages;
using Telsarel.Dtm.Act20cCM.Shared.Resources;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.Gui.UiFunctions;
using Telsarel.Dtm.Common.Gui.UiFunctions.DiagnosisUi;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;

namespace Telsarel.Dtm.Act20cCM.Gui.ViewModels
{
    /// <summary>
    /// View model for the device diagnosis screen. DiagnosisList stays null until Update has run,
    /// so ShowAbnormalDiagnosesOnly refreshes nothing before the first Update.
    /// </summary>
    internal class CmDeviceDiagnosisVm : ViewModelElement
    {
        private readonly IUserInterfaceFunctionComponentAsync _component;
        private ObservableCollection<DiagnosisItemVm> _diagnosisList;
        /// <summary>
        /// Defaults to true, so only active diagnosis items are shown until the user changes it.
        /// </summary>
        private bool _showAbnormalDiagnosesOnly = true;

        public CmDeviceDiagnosisVm(IUserInterfaceFunctionComponentAsync component)
        {
            _component = component;
            var deviceType = _component.GetDtmTypeInfo().DeviceTypeId;
            // GetDeviceFrontImage throws for an unknown type id, so construction fails for such
            // devices.
            DeviceFrontImage = GetDeviceFrontImage(deviceType);
        }

        private static string GetDeviceFrontImage(Guid deviceType)
        {
            if (deviceType == Constants.Cmt10DeviceTypeId)
            {
                return @"../Images/CMT10_FrontView.png";
            }
            if (deviceType == Constants.Cmt60DeviceTypeId)
            {
                return @"../Images/CMT60_FrontView.png";
            }
            if (deviceType == Constants.Cml10DeviceTypeId)
            {
                return @"../Images/CML10_FrontView.png";
            }

            throw new NotSupportedException("Unknown device type.");
        }

        public bool ShowAbnormalDiagnosesOnly
        {
            get { return _showAbnormalDiagnosesOnly; }
            set
            {
                _showAbnormalDiagnosesOnly = value;
                // Refresh re-runs the filter, which reads the field just set, so the new value
                // takes effect immediately.
                DiagnosisList?.Refresh();
                InvokePropertyChanged(nameof(ShowAbnormalDiagnosesOnly));
            }
        }

        public StatusFlag? Status { get; private set; }

        public LEDStatus PwrLedStatus { get; private set; }

        public bool AlarmLedStatus { get; private set; }

        public string TotalOperationTime { get; private set; }

        public string DeviceFrontImage { get; }

        public ICollectionView DiagnosisList { get; private set; }

        internal void Update(DeviceDiagnosisInfo deviceDiagnosisInfo, CmLedInfo ledInfo, uint totalOperationHours)
        {
            Status = deviceDiagnosisInfo.DeviceStatusFlag;
            // CreateDiagnosisList is lazy, and the ObservableCollection constructor enumerates it
            // fully here. All items and their commands are therefore created at this point.
            _diagnosisList = new ObservableCollection<DiagnosisItemVm>(CreateDiagnosisList(deviceDiagnosisInfo.DiagnosisItems));

            // The collection is new on every Update, so its default view is new as well. The group
            // description and filter are therefore added to an unconfigured view each time.
            DiagnosisList = CollectionViewSource.GetDefaultView(_diagnosisList);
            DiagnosisList.GroupDescriptions.Add(new PropertyGroupDescription(nameof(DiagnosisItemVm.GroupHeading)));
            // When the flag is false every item passes. When it is true only items with IsActive
            // pass.
            DiagnosisList.Filter = o => !_showAbnormalDiagnosesOnly || ((DiagnosisItemVm)o).IsActive;

            PwrLedStatus = ledInfo.PwrLed;
            AlarmLedStatus = ledInfo.AlarmLed;

            // For example, 50 hours gives Days 2 and Hours 2. Days is unbounded and Hours stays in
            // 0 to 23. Values above about 256 million hours exceed TimeSpan's range and make
            // FromHours throw OverflowException.
            var operationTime = TimeSpan.FromHours(totalOperationHours);
            TotalOperationTime = string.Format(CmGuiResourceStrings.Diagnosis_OperationTime_FormatString, operationTime.Days, operationTime.Hours);

            // An empty property name tells WPF bindings that all properties may have changed. This
            // covers Status, the LEDs, the operation time and the new DiagnosisList together.
            InvokePropertyChanged(string.Empty);
        }

        private static ExtendedDiagnosisIconSet MapToStatusIcon(StatusFlag? configuredStatusFlag, bool isActive)
        {
            // With no configured status flag the item shows Deactivated, whatever its active
            // state.
            if (configuredStatusFlag == null)
            {
                return ExtendedDiagnosisIconSet.Deactivated;
            }

            ExtendedDiagnosisIconSet statusIcon;

            switch (configuredStatusFlag.Value)
            {
                case StatusFlag.FunctionCheck:
                    statusIcon = ExtendedDiagnosisIconSet.FunctionCheckActive;
                    break;
                case StatusFlag.Ok:
                    statusIcon = ExtendedDiagnosisIconSet.Ok;
                    break;
                case StatusFlag.OutOfSpecification:
                    statusIcon = ExtendedDiagnosisIconSet.OutOfSpecificationActive;
                    break;
                case StatusFlag.Failure:
                    statusIcon = ExtendedDiagnosisIconSet.FailureActive;
                    break;
                case StatusFlag.Maintenance:
                    statusIcon = ExtendedDiagnosisIconSet.MaintenanceRequiredActive;
                    break;
                default:
                    // Any StatusFlag value not listed above throws.
                    throw new ArgumentOutOfRangeException();
            }

            // Deactivated is returned earlier, so it never receives the inactive offset.
            if (!isActive)
            {
                statusIcon += 5; // the enum values for the Inactive icons are the value of the normal icon plus 5
            }

            return statusIcon;
        }

        private IEnumerable<DiagnosisItemVm> CreateDiagnosisList(IEnumerable<DiagnosisItem> diagnosisItems)
        {
            foreach (var diagnosisItem in diagnosisItems)
            {
                // Each diagnosis item is mapped one to one. Its icon depends on both the
                // configured status flag and whether the item is active.
                var result = new DiagnosisItemVm
                {
                    GroupHeading = diagnosisItem.Group,
                    Heading = diagnosisItem.Label,
                    IsActive = diagnosisItem.IsActive,
                    StatusIcon = MapToStatusIcon(diagnosisItem.ConfiguredStatusFlag, diagnosisItem.IsActive),
                    TextBody = diagnosisItem.TextBody
                };
                // A null Commands list means the item has no commands. Each command receives the
                // UI function component.
                if (diagnosisItem.Commands != null)
                {
                    foreach (var command in diagnosisItem.Commands)
                    {
                        result.AddCommand(new CommandVm(command.Id, command.Label, command.Description, _component));
                    }
                }
                yield return result;
            }
        }
    }
}
