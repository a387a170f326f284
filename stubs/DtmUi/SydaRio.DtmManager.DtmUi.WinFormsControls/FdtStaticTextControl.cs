// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.WinFormsControls): a label and a read-only text.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    public class FdtStaticTextControl : FdtControl, IDtmUiArea<StaticTextControlViewModel>
    {
        private readonly Label _text = new Label { Name = "_text", Location = new Point(186, 0), Size = new Size(150, 24), TextAlign = ContentAlignment.MiddleLeft };

        public FdtStaticTextControl()
        {
            Controls.Add(_text);
            Size = new Size(_text.Right, 24);
        }

        public StaticTextControlViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(StaticTextControlViewModel viewModelElement)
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
            if (all || propertyName == "Value")
                _text.Text = ViewModelElement.Value ?? string.Empty;
        }
    }
}
