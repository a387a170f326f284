using System.Windows;

namespace Telsarel.Dtm.Common.Gui.UiFunctions.OnlineParameterUi
{
    /// <summary>
    /// View of the online parameterization function. Its data context is the function view model;
    /// it shows either the page view handed in or the page the view model selected.
    /// </summary>
    public partial class OnlineParameterView
    {
        public OnlineParameterView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hosts the given page view, which inherits this view's data context.
        /// </summary>
        public OnlineParameterView(FrameworkElement pageView)
            : this()
        {
            PageHost.Content = pageView;
        }
    }
}
