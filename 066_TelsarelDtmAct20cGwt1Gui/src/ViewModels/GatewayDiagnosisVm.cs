/*
 * Turns a DeviceDiagnosisInfo snapshot into a grouped, filterable list of diagnosis item view
 * models, plus an overall status and a formatted operation time. Each Update builds a fresh
 * collection and view, groups the view by GroupHeading, attaches a filter that reads the
 * abnormal-only switch, and then notifies all properties at once. Toggling
 * ShowAbnormalDiagnosesOnly afterwards only re-runs that filter on the current view.
 */
namespace Telsarel.Dtm.Act20cGwt1.Gui.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows.Data;
    using Common.BusinessLogic.Messages;
    using Common.Gui.Controls;
    using Common.Gui.UiFunctions;
    using Common.Gui.UiFunctions.DiagnosisUi;
    using Common.TapApm.TapDtmComponent;
    using Cynorix.Dtm;
    using SydaRio.DtmManager.Gui.ViewModel;
    using Shared.Resources;

    internal class GatewayDiagnosisVm : ViewModelElement
    {
        private readonly IUserInterfaceFunctionComponentAsync _component;
        private ObservableCollection<DiagnosisItemVm> _diagnosisList;
        /// <summary>
        /// Starts as true, so after the first Update only active items are visible until the user
        /// switches the filter off.
        /// </summary>
        private bool _showAbnormalDiagnosesOnly = true;

        public GatewayDiagnosisVm(IUserInterfaceFunctionComponentAsync component)
        {
            _component = component;
        }

        public bool ShowAbnormalDiagnosesOnly
        {
            get { return _showAbnormalDiagnosesOnly; }
            set
            {
                _showAbnormalDiagnosesOnly = value;
                // DiagnosisList is null until the first Update, so there is nothing to refresh
                // before it.
                DiagnosisList?.Refresh();
                InvokePropertyChanged(nameof(ShowAbnormalDiagnosesOnly));
            }
        }

        public string Label => CwtGuiResources.Diagnosis_GatewayTab_TabLabel;

        public StatusFlag? Status { get; private set; }

        public string TotalOperationTime { get; private set; }

        public ICollectionView DiagnosisList { get; private set; }

        internal void Update(
            DeviceDiagnosisInfo deviceDiagnosisInfo,
            uint totalOperationHours)
        {
            Status = deviceDiagnosisInfo.DeviceStatusFlag;

            // The ObservableCollection constructor enumerates the lazy CreateDiagnosisList
            // iterator at once, so every item and command view model is created here.
            _diagnosisList = new ObservableCollection<DiagnosisItemVm>(CreateDiagnosisList(deviceDiagnosisInfo.DiagnosisItems));

            DiagnosisList = CollectionViewSource.GetDefaultView(_diagnosisList);
            // Each Update gets the view over a new collection, so the group description is added
            // once per view rather than piling up.
            DiagnosisList.GroupDescriptions.Add(new PropertyGroupDescription(nameof(DiagnosisItemVm.GroupHeading)));

            // The lambda reads the field when the filter runs, not a copy taken now, which is why
            // Refresh in the setter is enough to apply a changed setting. When the switch is false
            // every item passes; when it is true only items with IsActive set pass.
            DiagnosisList.Filter = o => !_showAbnormalDiagnosesOnly || ((DiagnosisItemVm)o).IsActive;

            var operationTime
                = TimeSpan.FromHours(totalOperationHours);

            // Whole hours are split into days and remaining hours. For example, 200 hours gives a
            // TimeSpan of 8.08:00:00, so the format receives 8 and 8. Minutes are always zero
            // because the input is whole hours.
            TotalOperationTime
                = string.Format(
                    CwtGuiResources.Diagnosis_GatewayTab_OperationTime_FormatString,
                    operationTime.Days,
                    operationTime.Hours);

            // An empty property name signals that every property changed, which covers Status,
            // TotalOperationTime and the replaced DiagnosisList in one notification.
            InvokePropertyChanged(string.Empty);
        }

        /// <summary>
        /// A missing flag maps to Deactivated and returns before the inactive offset.
        /// </summary>
        private static ExtendedDiagnosisIconSet MapToStatusIcon(StatusFlag? configuredStatusFlag, bool isActive)
        {
            if (!configuredStatusFlag.HasValue)
            {
                return ExtendedDiagnosisIconSet.Deactivated;
            }

            ExtendedDiagnosisIconSet iconSet;
            // Each known flag picks its active icon. Any other value throws
            // ArgumentOutOfRangeException, and because the list is built inside Update, the
            // exception propagates out of Update.
            switch (configuredStatusFlag.Value)
            {
                case StatusFlag.Ok:
                    iconSet = ExtendedDiagnosisIconSet.Ok;
                    break;
                case StatusFlag.Failure:
                    iconSet = ExtendedDiagnosisIconSet.FailureActive;
                    break;
                case StatusFlag.OutOfSpecification:
                    iconSet = ExtendedDiagnosisIconSet.OutOfSpecificationActive;
                    break;
                case StatusFlag.Maintenance:
                    iconSet = ExtendedDiagnosisIconSet.MaintenanceRequiredActive;
                    break;
                case StatusFlag.FunctionCheck:
                    iconSet = ExtendedDiagnosisIconSet.FunctionCheckActive;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            if (!isActive)
            {
                // For inactive items the enum value is moved five members on. For example, an
                // inactive Maintenance item gets MaintenanceRequiredActive + 5, and an inactive Ok
                // item is shifted the same way.
                iconSet += 5;
            }

            return iconSet;
        }

        private IEnumerable<DiagnosisItemVm> CreateDiagnosisList(IEnumerable<DiagnosisItem> diagnosisItems)
        {
            foreach (var diagnosisItemFromDtm in diagnosisItems)
            {
                var diagnosisItemVm = new DiagnosisItemVm
                {
                    GroupHeading = diagnosisItemFromDtm.Group,
                    Heading = diagnosisItemFromDtm.Label,
                    IsActive = diagnosisItemFromDtm.IsActive,
                    StatusIcon = MapToStatusIcon(diagnosisItemFromDtm.ConfiguredStatusFlag, diagnosisItemFromDtm.IsActive),
                    TextBody = diagnosisItemFromDtm.TextBody,
                };

                // Items without commands are allowed: a null Commands list just leaves the item
                // with no commands.
                if (diagnosisItemFromDtm.Commands != null)
                {
                    foreach (var commandItem in diagnosisItemFromDtm.Commands)
                    {
                        // Each command view model receives the component, so commands built while
                        // the component is null carry null.
                        diagnosisItemVm.AddCommand(new CommandVm(commandItem.Id, commandItem.Label, commandItem.Description, _component));
                    }
                }

                yield return diagnosisItemVm;
            }
        }
    }
}
