/*
 * Holds the station diagnosis state shown in the GUI: the station status flag, the two LED states
 * and a filterable view of per-module items. Update replaces all of this from a diagnosis message
 * and LED info. ShowAbnormalModulesOnly narrows the module view to the items marked abnormal.
 * Before the first Update, Status and ModuleList are null and both LEDs keep their enum default.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using Cynorix.Dtm;
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.Act20cGwt1.Shared.Definitions.Enumerations;
using Telsarel.Dtm.Act20cGwt1.Shared.Messages;
using Telsarel.Dtm.Act20cGwt1.Shared.Resources;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;

namespace Telsarel.Dtm.Act20cGwt1.Gui.ViewModels
{
    internal class StationDiagnosisVm : ViewModelElement
    {
        /// <summary>
        /// Passed on to every ModuleDiagnosisItemVm built in CreateModuleDiagnosisList.
        /// </summary>
        private readonly IUserInterfaceFunctionComponentAsync _component;
        private ObservableCollection<ModuleDiagnosisItemVm> _moduleList;
        private bool _showAbnormalModulesOnly = true;

        public StationDiagnosisVm(IUserInterfaceFunctionComponentAsync component)
        {
            _component = component;
        }

        public LEDStatus PwrLedStatus { get; private set; }
        public LEDStatus SstatLedStatus { get; private set; }

        public string Label => CwtGuiResources.Diagnosis_StationTab_TabLabel;

        public StatusFlag? Status { get; private set; }
        public ICollectionView ModuleList { get; private set; }

        public bool ShowAbnormalModulesOnly
        {
            get { return _showAbnormalModulesOnly; }
            set
            {
                _showAbnormalModulesOnly = value;
                // ModuleList is only set in Update, so there is nothing to refresh before the
                // first Update.
                ModuleList?.Refresh();
                InvokePropertyChanged("ShowAbnormalModulesOnly");
            }
        }

        public void Update(StationDiagnosisInfo stationDiagnosisInfo, GwtLedInfo ledInfo)
        {
            Status = stationDiagnosisInfo.StationStatusFlag;
            // Each Update builds a fresh collection, so the previous module items are replaced,
            // not merged.
            _moduleList = new ObservableCollection<ModuleDiagnosisItemVm>(CreateModuleDiagnosisList(stationDiagnosisInfo.Modules));
            ModuleList = CollectionViewSource.GetDefaultView(_moduleList);
            // The filter reads the field each time it runs, so toggling ShowAbnormalModulesOnly
            // and refreshing re-filters without a rebuild. With the default of true, only abnormal
            // modules show.
            ModuleList.Filter = new Predicate<object>(o => !_showAbnormalModulesOnly || ((ModuleDiagnosisItemVm)o).IsAbnormal);
            PwrLedStatus = ledInfo.PwrLed;
            SstatLedStatus = ledInfo.SstatLed;
            // An empty property name marks every property as changed, so bindings reread Status,
            // the LEDs and ModuleList together.
            InvokePropertyChanged(string.Empty);
        }

        private IEnumerable<ModuleDiagnosisItemVm> CreateModuleDiagnosisList(IEnumerable<ModuleDiagnosisItem> modules)
        {
            // ToList materialises the items once, so enumerating the sequence again doesn't
            // recreate the view models.
            return modules.Select(moduleDiagnosisItem => new ModuleDiagnosisItemVm(moduleDiagnosisItem, _component)).ToList();
        }
    }
}
