// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.WinFormsControls): a text box for an IpAddressControlViewModel; the typed address is
// handed to the view model when the box is left or Enter is pressed.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    public class FdtIpAddressControl : FdtParameterControl, IDtmUiArea<IpAddressControlViewModel>
    {
        private readonly TextBox _textBox;

        public FdtIpAddressControl()
        {
            _textBox = new TextBox { Name = "_ipAddress", Location = new Point(186, 0), Size = new Size(150, 20) };
            _textBox.Leave += (s, e) => DispatchValue();
            _textBox.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) DispatchValue(); };
            Controls.Add(_textBox);
            UnitControl.Location = new Point(_textBox.Right + 10, 0);
            Size = new Size(UnitControl.Right, 24);
        }

        public IpAddressControlViewModel ViewModelElement { get; private set; }

        protected TextBox TextControl => _textBox;

        public void AttachViewModelElement(IpAddressControlViewModel viewModelElement)
        {
            if (viewModelElement == null) throw new ArgumentNullException("viewModelElement");
            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            UpdateProperty(null);
            ViewModelElement.PropertyChanged += HandlePropertyChanged;
            StateIconControl.AttachViewModelElement(viewModelElement);
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement == null) return;
            StateIconControl.ReleaseViewModelElement();
            ViewModelElement.PropertyChanged -= HandlePropertyChanged;
            ViewModelElement = null;
        }

        private void DispatchValue()
        {
            string shown = ViewModelElement?.Value == null ? string.Empty : ViewModelElement.Value.ToString();
            if (ViewModelElement != null && _textBox.Text != shown)
            {
                ViewModelElement.ApplyValueFromString(_textBox.Text);
            }
        }

        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateProperty(e.PropertyName);
        }

        private void UpdateProperty(string propertyName)
        {
            OnControlPropertyChanged(ViewModelElement, propertyName);
            OnParameterControlPropertyChanged(ViewModelElement, propertyName);
            bool all = string.IsNullOrEmpty(propertyName);
            if (all || propertyName == "Value")
                _textBox.Text = ViewModelElement.Value == null ? string.Empty : ViewModelElement.Value.ToString();
            if (all || propertyName == "Enabled" || propertyName == "ReadOnly")
            {
                _textBox.Enabled = ViewModelElement.Enabled;
                _textBox.ReadOnly = ViewModelElement.ReadOnly;
            }
        }
    }
}
