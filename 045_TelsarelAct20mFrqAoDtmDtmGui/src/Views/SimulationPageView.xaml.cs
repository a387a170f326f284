/*
 * Code-behind for the simulation page. It loads the XAML markup and keeps the supplied view model,
 * which the host reads through ICoreView together with the control itself.
 */
using System.Windows.Controls;
using Telsarel.Core.Ui.Interfaces;

namespace Telsarel.Act20mFrqAoDtm.Dtm.Gui.Views
{
    /// <summary>
    /// Interaction logic for SimulationPageView.xaml
    /// </summary>
    public partial class SimulationPageView : UserControl, ICoreView
    {
        #region Construction and Destruction

        public SimulationPageView(ICoreViewModel viewModel)
        {
            InitializeComponent();
            ViewModel = viewModel;
        }

        #endregion

        #region Public Properties

        public UserControl View
        {
            get { return this; }
        }
        /// <summary>
        /// Set once in the constructor and never replaced afterwards.
        /// </summary>
        public ICoreViewModel ViewModel { get; }

        #endregion
    }
}
