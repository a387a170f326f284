using System.Windows.Controls;

namespace Telsarel.CBX200.Dtm.Gui.Sorting
{
    /// <summary>
    /// The children of the CBX channel in their order, moved up and down by the page's commands.
    /// </summary>
    public partial class SortingPage : UserControl
    {
        public SortingPage()
        {
            InitializeComponent();
        }
    }
}
