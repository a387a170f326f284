using System.Windows;

namespace Telsarel.Dtm.Common.Gui.UiFunctions.OfflineParameterUi
{
    /// <summary>
    /// View of the offline parameterization function. Its data context is the function view model;
    /// it shows either the page view handed in or the page the view model selected.
    /// </summary>
    public partial class OfflineParameterView
    {
        public OfflineParameterView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hosts the given page view, which inherits this view's data context.
        /// </summary>
        public OfflineParameterView(FrameworkElement pageView)
            : this()
        {
            PageHost.Content = pageView;
        }
    }
}
