/*
 * WinForms combo-box helpers that translate between choice tags and combo items. ComboBoxItem
 * wraps a choice and shows its caption, because the combo box displays an item's ToString.
 * GetValue reads the tag of the selected item, and SetValue selects the item with a given tag.
 * SetChoices rebuilds the item list from the view-model choices.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;

namespace ACT20MParameterInput.ListBoxControl
{
    internal class ComboBoxItem
    {
        public ComboBoxItem(ChoiceViewModel choiceViewModel)
        {
            ChoiceViewModel = choiceViewModel;
        }

        public ChoiceViewModel ChoiceViewModel
        {
            get;
            private set;
        }

        public override string ToString()
        {
            return ChoiceViewModel.Caption;
        }
    }

    public class ComboBoxControl : FdtControl
    {
        /// <summary>
        /// Returns an empty string, not null, when nothing is selected or the selected item is not
        /// a ComboBoxItem.
        /// </summary>
        protected string GetValue(ComboBox combo)
        {
            string result = string.Empty;
            if (combo.SelectedItem != null)
            {
                if (combo.SelectedItem is ComboBoxItem)
                {
                    ComboBoxItem choice = (ComboBoxItem)combo.SelectedItem;
                    if (choice != null)
                    {
                        result = choice.ChoiceViewModel.Tag;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Compares tags by ordinal string equality, and the first match wins when tags repeat.
        /// With no match, SelectedItem becomes null, which clears the selection.
        /// </summary>
        protected void SetValue(ComboBox combo, string value)
        {
            object result = null;
            foreach (object item in combo.Items)
            {
                ComboBoxItem comboItem = item as ComboBoxItem;
                if (comboItem != null)
                {
                    if (comboItem.ChoiceViewModel.Tag == value)
                    {
                        result = item;
                        break;
                    }
                }
            }
            combo.SelectedItem = result;
        }

        /// <summary>
        /// Replaces the caller's field through ref. A null list leaves that field null and the
        /// combo empty. Clearing the items drops the current selection, so callers must re-apply
        /// the value afterwards.
        /// </summary>
        protected void SetChoices(ref ReadOnlyCollection<ChoiceViewModel> _choices, IList<ChoiceViewModel> choices, ComboBox combo)
        {
            _choices = null;

            if (choices != null)
            {
                _choices = new ReadOnlyCollection<ChoiceViewModel>(choices);
            }

            combo.Items.Clear();
            if (_choices != null)
            {
                foreach (ChoiceViewModel item in _choices)
                {
                    ComboBoxItem comboItem = new ComboBoxItem(item);
                    combo.Items.Add(comboItem);
                }
            }
        }
    }
}
