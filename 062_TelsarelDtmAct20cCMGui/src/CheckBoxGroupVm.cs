/*
 * Keeps a text summary of which child check boxes in the group are ticked. The summary is rebuilt
 * whenever a child property changes or the child collection changes. PropertyChanged for
 * CombinedValue is raised only when the rebuilt text differs from the previous one.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.Act20cCM.Shared.Resources;
using Telsarel.Dtm.Common.Gui;
using Telsarel.Dtm.Common.Gui.Controls;

namespace Telsarel.Dtm.Act20cCM.Gui
{
    internal class CheckBoxGroupVm : LayoutGroupVm
    {
        public CheckBoxGroupVm(string label, string id, string description) : base(label, id, null, 0)
        {
            Description = description;
        }

        public string Description { get; private set; }

        public string CombinedValue { get; private set; }

        protected override void ChildPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.ChildPropertyChanged(sender, e);
            UpdateCombinedValue();
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            UpdateCombinedValue();
        }

        private void UpdateCombinedValue()
        {
            // Every child must be a CheckBoxControlViewModel, or Cast throws during enumeration.
            // For example, children A (ticked), B (unticked) and C (ticked) yield "A, C".
            var checkedLabels = this.Cast<CheckBoxControlViewModel>().Where(model => model.Value).Select(model => model.Label);
            var combinedValue = string.Join(", ", checkedLabels);
            var originalCombinedValue = CombinedValue;
            // If no box is ticked, the RelayAlarmMappings_None resource string is used instead of
            // an empty string.
            CombinedValue = string.IsNullOrEmpty(combinedValue) ? CmGuiResourceStrings.RelayAlarmMappings_None : combinedValue;
            // On the first call CombinedValue is still null, so a notification is always raised.
            if (originalCombinedValue != CombinedValue)
            {
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CombinedValue)));
            }
        }
    }
}
