// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.WinFormsControls): base of the controls: a label and the common properties
// (label text, enabled, visible) taken from a ControlViewModel.
using System.Drawing;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    public class FdtControl : UserControl
    {
        private readonly Label _label;
        private readonly ToolTip _toolTip = new ToolTip();

        public FdtControl()
        {
            _label = new Label { Name = "_label", AutoEllipsis = true, TextAlign = ContentAlignment.MiddleLeft, Location = Point.Empty, Size = new Size(160, 24) };
            Controls.Add(_label);
        }

        private string _tooltip;
        private int _labelLines = 1;

        public IApplicationView ApplicationView { get; set; }

        public int ControlWidth { get; set; }

        public int ControlHeight { get; set; }

        /// <summary>Lines the label may take; the label grows by one line height per extra line.</summary>
        public int LabelLines
        {
            get => _labelLines;
            set
            {
                _labelLines = value < 1 ? 1 : value;
                _label.Height = 24 + (_labelLines - 1) * _label.Font.Height;
            }
        }

        /// <summary>Tooltip shown on the label.</summary>
        public string Tooltip
        {
            get => _tooltip;
            set
            {
                _tooltip = value;
                SetTooltip(_label, value ?? string.Empty);
            }
        }

        /// <summary>The view the control sits on; it gives label widths and shows tooltips.</summary>
        public void SetApplicationView(IApplicationView applicationView)
        {
            ApplicationView = applicationView;
            if (_tooltip != null) SetTooltip(_label, _tooltip);
        }

        protected Label LabelControl => _label;

        /// <summary>Label size: the width the view asks for (or the given default) and enough lines for the text.</summary>
        protected Size CalculateLabelSize(int defaultWidth, int defaultHeight)
        {
            int width = ApplicationView != null ? ApplicationView.GetLabelWidth(defaultWidth) : defaultWidth;
            if (string.IsNullOrEmpty(_label.Text) || width <= 0)
            {
                return new Size(width, defaultHeight);
            }

            Size needed = TextRenderer.MeasureText(_label.Text, _label.Font, new Size(width, int.MaxValue), TextFormatFlags.WordBreak);
            return new Size(width, needed.Height > defaultHeight ? needed.Height : defaultHeight);
        }

        /// <summary>Size of one average character in the control's font.</summary>
        protected SizeF CalculateCharSize()
        {
            using (Graphics g = CreateGraphics())
            {
                SizeF size = g.MeasureString("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz", Font);
                return new SizeF(size.Width / 52f, size.Height);
            }
        }

        public void SetTooltip(Control control, string caption)
        {
            if (ApplicationView != null)
                ApplicationView.SetTooltip(control, caption);
            else
                _toolTip.SetToolTip(control, caption);
        }

        /// <summary>Takes the common properties; a null or empty name means all.</summary>
        protected void OnControlPropertyChanged(ControlViewModel viewModel, string propertyName)
        {
            if (viewModel == null) return;
            bool all = string.IsNullOrEmpty(propertyName);

            if (all || propertyName == "Label")
                _label.Text = viewModel.Label ?? string.Empty;
            if (all || propertyName == "Visible")
                Visible = viewModel.Visible;
            if (all || propertyName == "Enabled")
                _label.Enabled = viewModel.Enabled;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
