/*
 * Code-behind for a user control with no logic beyond loading its XAML content when constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace SydaRio.DtmManager.Gui.Controls
{
    /// <summary>
    /// Interaction logic for ProgressView.xaml
    /// </summary>
    public partial class ProgressView : UserControl
    {
        public ProgressView()
        {
            // Builds the visual tree from the XAML; elements named there are only assigned during
            // this call.
            InitializeComponent();
        }
    }
}
