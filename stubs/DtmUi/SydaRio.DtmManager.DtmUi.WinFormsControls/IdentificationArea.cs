// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.WinFormsControls): the head: device type and name, device picture, company logo.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    public class IdentificationArea : UserControl, IDtmUiArea<IdentificationAreaViewModel>
    {
        private readonly PictureBox _devicePicture = new PictureBox { Dock = DockStyle.Left, Width = 80, SizeMode = PictureBoxSizeMode.Zoom };
        private readonly Label _deviceType = new Label { Location = new Point(90, 12), AutoSize = true, Font = new Font(FontFamily.GenericSansSerif, 11f, FontStyle.Bold) };
        private readonly Label _deviceName = new Label { Location = new Point(90, 42), AutoSize = true };
        private Control _dtmSpecificArea;

        public IdentificationArea()
        {
            Controls.Add(_deviceType);
            Controls.Add(_deviceName);
            Controls.Add(_devicePicture);
            Controls.Add(_companyLogo);
        }

        public IdentificationAreaViewModel ViewModelElement { get; private set; }

        private readonly PictureBox _companyLogo = new PictureBox { Dock = DockStyle.Right, Width = 80, SizeMode = PictureBoxSizeMode.Zoom };

        public Image CompanyLogo { get => _companyLogo.Image; set => _companyLogo.Image = value; }

        public PictureBoxSizeMode CompanyLogoSizeMode { get => _companyLogo.SizeMode; set => _companyLogo.SizeMode = value; }

        public Image DevicePicture { get => _devicePicture.Image; set => _devicePicture.Image = value; }

        public Color TextColor
        {
            get => _deviceType.ForeColor;
            set { _deviceType.ForeColor = value; _deviceName.ForeColor = value; }
        }

        public Control DtmSpecificArea
        {
            get => _dtmSpecificArea;
            set
            {
                if (_dtmSpecificArea != null) Controls.Remove(_dtmSpecificArea);
                _dtmSpecificArea = value;
                if (value != null) { value.Dock = DockStyle.Right; Controls.Add(value); }
            }
        }

        public string DeviceTypeText => _deviceType.Text;

        public string DeviceNameText => _deviceName.Text;

        public void AttachViewModelElement(IdentificationAreaViewModel viewModelElement)
        {
            if (viewModelElement == null) throw new ArgumentNullException("viewModelElement");
            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            ViewModelElement.PropertyChanged += HandlePropertyChanged;
            HandlePropertyChanged(this, new PropertyChangedEventArgs(null));
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement == null) return;
            ViewModelElement.PropertyChanged -= HandlePropertyChanged;
            ViewModelElement = null;
        }

        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _deviceType.Text = ViewModelElement.DeviceType ?? string.Empty;
            _deviceName.Text = ViewModelElement.DeviceName ?? string.Empty;
        }
    }
}
