namespace Telsarel.Dtm.Common.Gui.UiFunctions.CompareUi
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CompareUiView.xaml
    /// </summary>
    public partial class CompareUiView : UserControl
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="CompareUiView"/> class.
        /// </summary>
        public CompareUiView()
        {
            // Loads the markup of this control, which declares no child elements.
            InitializeComponent();
        }

        #endregion

    }
}
