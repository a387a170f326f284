/*
 * Code-behind that wraps a content view: after loading its XAML it sets a ContainerPageViewModel
 * built from that view as DataContext for the markup's bindings.
 */
using System.Windows.Controls;
using Telsarel.Core.Ui.Interfaces;
using Telsarel.Core.Ui.ViewModels;

namespace Telsarel.Core.Ui.Views
{
    /// <summary>
    /// Interaktionslogik für ContainerPageView.xaml
    /// </summary>
    public partial class ContainerPageView : UserControl
    {

        public ContainerPageView(ICoreView contentView)
        {
            InitializeComponent();
            DataContext = new ContainerPageViewModel(contentView);
        }
    }
}
