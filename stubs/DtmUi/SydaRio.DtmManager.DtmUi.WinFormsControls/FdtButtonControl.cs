// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.WinFormsControls): a button; a click is passed to the view model.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    public class FdtButtonControl : FdtControl, IDtmUiArea<ButtonControlViewModel>
    {
        private readonly Button _button = new Button { Name = "_button", Size = new Size(150, 24) };

        public FdtButtonControl()
        {
            LabelControl.Visible = false;
            _button.Click += (s, e) => ViewModelElement?.Click();
            Controls.Add(_button);
            Size = _button.Size;
        }

        public ButtonControlViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(ButtonControlViewModel viewModelElement)
        {
            if (viewModelElement == null) throw new ArgumentNullException("viewModelElement");
            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            UpdateProperty(null);
            ViewModelElement.PropertyChanged += HandlePropertyChanged;
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement == null) return;
            ViewModelElement.PropertyChanged -= HandlePropertyChanged;
            ViewModelElement = null;
        }

        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateProperty(e.PropertyName);
        }

        private void UpdateProperty(string propertyName)
        {
            OnControlPropertyChanged(ViewModelElement, propertyName);
            bool all = string.IsNullOrEmpty(propertyName);
            if (all || propertyName == "Label")
                _button.Text = ViewModelElement.Label ?? string.Empty;
            if (all || propertyName == "Enabled" || propertyName == "ReadOnly")
                _button.Enabled = ViewModelElement.Enabled && !ViewModelElement.ReadOnly;
        }
    }
}
