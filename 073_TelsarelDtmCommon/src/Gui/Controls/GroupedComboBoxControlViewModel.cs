/*
 * Combo box view model that only passes its id to the base constructor.
 */
using SydaRio.DtmManager.Gui.ViewModel;

namespace Telsarel.Dtm.Common.Gui.Controls
{
    public class GroupedComboBoxControlViewModel : ComboBoxControlViewModel
    {
        public GroupedComboBoxControlViewModel(string id) : base(id)
        {
        }
    }
}
