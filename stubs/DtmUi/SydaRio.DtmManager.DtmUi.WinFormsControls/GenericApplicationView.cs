// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.WinFormsControls): a view built from a GenericApplicationViewViewModel: one control per
// control view model, made by the UiManager templates, laid out top to bottom.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    public class GenericApplicationView : UserControl, IDtmUiArea<GenericApplicationViewViewModel>, IApplicationView
    {
        private readonly FlowLayoutPanel _panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
        private readonly ToolTip _toolTip = new ToolTip();

        public GenericApplicationView()
        {
            Controls.Add(_panel);
        }

        public GenericApplicationViewViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(GenericApplicationViewViewModel viewModelElement)
        {
            if (viewModelElement == null) throw new ArgumentNullException("viewModelElement");
            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            ViewModelElement.PropertyChanged += HandlePropertyChanged;
            if (Parent != null) BuildControls();
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement == null) return;
            ViewModelElement.PropertyChanged -= HandlePropertyChanged;
            ClearControls();
            ViewModelElement = null;
        }

        public int GetLabelWidth(int defaultWidth) => defaultWidth;

        public void SetTooltip(Control control, string caption)
        {
            _toolTip.SetToolTip(control, caption);
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (ViewModelElement != null && _panel.Controls.Count == 0) BuildControls();
        }

        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Controls") BuildControls();
        }

        private void BuildControls()
        {
            ClearControls();
            UiManager manager = UiManager.FindFor(this);
            if (manager == null) return;
            foreach (var controlViewModel in ViewModelElement.Controls)
            {
                Control control = manager.CreateControl(controlViewModel);
                if (control == null) continue;
                var fdtControl = control as FdtControl;
                if (fdtControl != null) fdtControl.ApplicationView = this;
                _panel.Controls.Add(control);
            }
        }

        private void ClearControls()
        {
            foreach (Control control in _panel.Controls)
            {
                var area = control as IDtmUiArea;
                if (area != null) area.ReleaseViewModelElement();
            }
            _panel.Controls.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
