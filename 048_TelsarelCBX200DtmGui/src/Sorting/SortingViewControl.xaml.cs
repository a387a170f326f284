using System.Windows.Controls;

namespace Telsarel.CBX200.Dtm.Gui.Sorting
{
    /// <summary>
    /// Shows the selected page of the sorting user interface.
    /// </summary>
    public partial class SortingViewControl : UserControl
    {
        public SortingViewControl()
        {
            InitializeComponent();
        }
    }
}
