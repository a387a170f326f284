// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): base of every control on an application view.
namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public abstract class ControlViewModel : ViewModelElement
    {
        private string _tag;
        private string _label;
        private bool _enabled = true;
        private bool _readOnly;
        private bool _visible = true;
        private int _column;
        private int _locationX;
        private int _locationY;
        private bool _newRow;
        private int _labelLines = 1;
        private int _controlWidth;
        private int _controlHeight;
        private ApplicationViewBaseViewModel _parent;

        public string Tag { get => _tag; set => SetProperty(ref _tag, value, "Tag"); }

        public string Label { get => _label; set => SetProperty(ref _label, value, "Label"); }

        public bool Enabled { get => _enabled; set => SetProperty(ref _enabled, value, "Enabled"); }

        public bool ReadOnly { get => _readOnly; set => SetProperty(ref _readOnly, value, "ReadOnly"); }

        public bool Visible { get => _visible; set => SetProperty(ref _visible, value, "Visible"); }

        public int Column { get => _column; set => SetProperty(ref _column, value, "Column"); }

        public int LocationX { get => _locationX; set => SetProperty(ref _locationX, value, "LocationX"); }

        public int LocationY { get => _locationY; set => SetProperty(ref _locationY, value, "LocationY"); }

        public bool NewRow { get => _newRow; set => SetProperty(ref _newRow, value, "NewRow"); }

        public int LabelLines { get => _labelLines; set => SetProperty(ref _labelLines, value, "LabelLines"); }

        public int ControlWidth { get => _controlWidth; set => SetProperty(ref _controlWidth, value, "ControlWidth"); }

        public int ControlHeight { get => _controlHeight; set => SetProperty(ref _controlHeight, value, "ControlHeight"); }

        /// <summary>The view the control was placed on (set by ApplicationViewViewModel.SetControls).</summary>
        public ApplicationViewBaseViewModel Parent { get => _parent; internal set => SetProperty(ref _parent, value, "Parent"); }
    }
}
