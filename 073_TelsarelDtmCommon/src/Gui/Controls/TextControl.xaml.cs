using System.Windows.Controls;

namespace Telsarel.Dtm.Common.Gui.Controls
{
	/// <summary>
	/// Interaction logic for TextControl.xaml
	/// </summary>
	public partial class TextControl : UserControl
    {
		/// <summary>
		/// This loads the content defined in TextControl.xaml.
		/// </summary>
		public TextControl()
		{
			this.InitializeComponent();
		}       
	}
}
