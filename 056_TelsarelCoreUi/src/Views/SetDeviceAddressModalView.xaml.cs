/*
 * Code-behind of the address dialog page that builds its XAML controls and exposes both the page
 * and the given view model through ICoreView.
 */
using System.Windows.Controls;
using Telsarel.Core.Ui.Interfaces;

namespace Telsarel.Core.Ui.Views
{
    /// <summary>The dialog page that sets a child DTM's address.</summary>
    public partial class SetDeviceAddressModalView : UserControl, ICoreView
    {
        public SetDeviceAddressModalView(ICoreViewModel viewModel)
        {
            InitializeComponent();
            ViewModel = viewModel;
        }

        /// <summary>
        /// Returns the control itself, so a host that holds only the interface can place it.
        /// </summary>
        public UserControl View => this;

        public ICoreViewModel ViewModel { get; }
    }
}
