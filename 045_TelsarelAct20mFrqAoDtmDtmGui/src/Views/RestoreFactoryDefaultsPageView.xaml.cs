/*
 * Code-behind for the factory-reset view. It loads its XAML, stores the view model it is given,
 * and exposes itself as View so the framework can host it through ICoreView.
 */
using System.Windows.Controls;
using Telsarel.Core.Ui.Interfaces;

namespace Telsarel.Act20mFrqAoDtm.Dtm.Gui.Views
{
    /// <summary>
    /// Interaction logic for RestoreFactoryDefaultsPageView.xaml
    /// </summary>
    public partial class RestoreFactoryDefaultsPageView : UserControl, ICoreView
    {
        #region Construction and Destruction

        public RestoreFactoryDefaultsPageView(ICoreViewModel viewModel)
        {
            InitializeComponent();
            ViewModel = viewModel;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Returns this control itself with no wrapper around it.
        /// </summary>
        public UserControl View
        {
            get { return this; }
        }

        public Core.Ui.Interfaces.ICoreViewModel ViewModel { get; }

        #endregion
    }
}
