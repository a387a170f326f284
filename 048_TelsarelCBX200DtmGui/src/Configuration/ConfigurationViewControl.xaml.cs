using System.Windows.Controls;

namespace Telsarel.CBX200.Dtm.Gui.Configuration
{
	/// <summary>
	/// Interaction logic for ConfigurationViewControl.xaml
	/// </summary>
	public partial class ConfigurationViewControl : UserControl
	{
		public ConfigurationViewControl()
		{
			// Builds the layout from the XAML; without it the control shows nothing.
			InitializeComponent();
		}
	}
}
