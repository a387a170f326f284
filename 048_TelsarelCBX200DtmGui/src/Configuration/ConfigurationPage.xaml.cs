using System.Windows.Controls;

namespace Telsarel.CBX200.Dtm.Gui.Configuration
{
    /// <summary>
    /// Choice of the COM port of the CBX200 cable and the cable's status.
    /// </summary>
    public partial class ConfigurationPage : UserControl
    {
        public ConfigurationPage()
        {
            InitializeComponent();
        }
    }
}
