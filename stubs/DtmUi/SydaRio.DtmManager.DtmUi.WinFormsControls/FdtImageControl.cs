// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.WinFormsControls): an image loaded from the view model's ImagePath.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    public class FdtImageControl : FdtControl, IDtmUiArea<ImageControlViewModel>
    {
        private readonly PictureBox _picture = new PictureBox { Name = "_picture", SizeMode = PictureBoxSizeMode.Zoom };

        public FdtImageControl()
        {
            LabelControl.Visible = false;
            Controls.Add(_picture);
        }

        public ImageControlViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(ImageControlViewModel viewModelElement)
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
            if (all || propertyName == "Width" || propertyName == "Height")
            {
                _picture.Size = new Size(ViewModelElement.Width, ViewModelElement.Height);
                Size = _picture.Size;
            }
            if ((all || propertyName == "ImagePath") && !string.IsNullOrEmpty(ViewModelElement.ImagePath) && System.IO.File.Exists(ViewModelElement.ImagePath))
                _picture.ImageLocation = ViewModelElement.ImagePath;
        }
    }
}
