namespace Telsarel.Dtm.Act20pPriveLor.Gui.Observe
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for Act20pPriveLorObservePageView.xaml.
    /// </summary>
    public partial class Act20PPriveLorObservePageView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Act20PPriveLorObservePageView"/> class.
        /// </summary>
        public Act20PPriveLorObservePageView()
        {
            // Must run before anything touches RootGrid, since this call loads the XAML and
            // creates that named element.
            this.InitializeComponent();
        }
    }
}
