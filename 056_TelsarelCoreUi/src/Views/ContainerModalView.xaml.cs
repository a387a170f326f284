/*
 * Code-behind for a modal container. After loading its XAML it sets as DataContext a
 * ContainerModalViewModel built from the content view, the user interface function and its
 * component, so the markup's bindings resolve against that model.
 */
using System.Windows;
using System.Windows.Controls;
using Telsarel.Core.Ui.Interfaces;
using Telsarel.Core.Ui.ViewModels;

using Cynorix.Dtm.CommonComponent.Contract.UserInterface;

namespace Telsarel.Core.Ui.Views
{
    /// <summary>
    /// Interaktionslogik für ContainerModalView.xaml
    /// </summary>
    public partial class ContainerModalView : UserControl
    {
        public ContainerModalView(ICoreView contentView, IUserInterfaceFunction function, IUserInterfaceFunctionComponent userInterfaceFunctionComponent)
        {
            InitializeComponent();
            DataContext = new ContainerModalViewModel(contentView, function, userInterfaceFunctionComponent);
        }
    }
}
