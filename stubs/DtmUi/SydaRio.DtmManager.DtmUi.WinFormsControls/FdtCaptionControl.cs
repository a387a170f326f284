// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.WinFormsControls): a bold caption over a group of controls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    public class FdtCaptionControl : FdtControl, IDtmUiArea<CaptionControlViewModel>
    {
        public FdtCaptionControl()
        {
            LabelControl.Font = new Font(LabelControl.Font, FontStyle.Bold);
            LabelControl.Size = new Size(336, 24);
            Size = new Size(336, 24);
        }

        public CaptionControlViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(CaptionControlViewModel viewModelElement)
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

        }
    }
}
