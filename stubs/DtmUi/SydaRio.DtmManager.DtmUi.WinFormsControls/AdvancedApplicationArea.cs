// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.WinFormsControls): navigation tree on the left, application area on the right.
using System.Windows.Forms;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    public class AdvancedApplicationArea : UserControl
    {
        private readonly SplitContainer _split = new SplitContainer { Name = "SplitContainer", Dock = DockStyle.Fill, SplitterDistance = 160 };

        public AdvancedApplicationArea()
        {
            NavigationArea = new NavigationAreaControl { Dock = DockStyle.Fill };
            ApplicationArea = new ApplicationAreaControl { Name = "ApplicationArea", Dock = DockStyle.Fill };
            _split.Panel1.Controls.Add(NavigationArea);
            _split.Panel2.Controls.Add(ApplicationArea);
            Controls.Add(_split);
        }

        public NavigationAreaControl NavigationArea { get; private set; }

        public ApplicationAreaControl ApplicationArea { get; private set; }

        public bool NavigationAreaVisible
        {
            get => !_split.Panel1Collapsed;
            set => _split.Panel1Collapsed = !value;
        }
    }
}
