/*
 * Holds the text and image shown in a device identification area for data binding: a primary area
 * of up to three lines and an extended area of three labelled lines, plus a device picture and a
 * visibility flag. UpdateData copies an IdentificationData into these properties, and each setter
 * goes through ChangeProperty, which raises PropertyChanged only when the value differs. The
 * picture is built lazily from DeviceImagePath the first time DeviceImage is read and kept from
 * then on.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;

namespace Telsarel.Dtm.Common.Gui.Controls
{
    public class IdentificationAreaVm : IIdentificationAreaVm
    {
        /// <summary>
        /// Created once, on first access, from DeviceImagePath; later changes to DeviceImagePath do
        /// not replace an image already built.
        /// </summary>
        private readonly Lazy<ImageSource> _deviceImage;
        private string _primaryAreaFirstLine;
        private string _primaryAreaSecondLine;
        private string _primaryAreaSecondLineLabel;
        private string _primaryAreaThirdLine;
        private string _primaryAreaThirdLineLabel;
        private string _extendedAreaFirstLine;
        private string _extendedAreaFirstLineLabel;
        private string _extendedAreaSecondLine;
        private string _extendedAreaSecondLineLabel;
        private string _extendedAreaThirdLine;
        private string _extendedAreaThirdLineLabel;

        public IdentificationAreaVm()
        {
            // The lambda reads DeviceImagePath when DeviceImage is first read, not here, so the
            // path can still be set after construction; if it is null at that point the Uri
            // constructor throws.
            _deviceImage =
                new Lazy<ImageSource>(() => new BitmapImage(new Uri(DeviceImagePath)));
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        public string PrimaryAreaFirstLine
        {
            get { return _primaryAreaFirstLine; }
            set
            {
                ChangeProperty(ref _primaryAreaFirstLine, value);
            }
        }

        public string PrimaryAreaSecondLine
        {
            get { return _primaryAreaSecondLine; }
            set
            {
                ChangeProperty(ref _primaryAreaSecondLine, value);
            }
        }

        public string PrimaryAreaSecondLineLabel
        {
            get { return _primaryAreaSecondLineLabel; }
            set
            {
                ChangeProperty(ref _primaryAreaSecondLineLabel, value);
            }
        }

        public string PrimaryAreaThirdLine
        {
            get { return _primaryAreaThirdLine; }
            set
            {
                ChangeProperty(ref _primaryAreaThirdLine, value);
            }
        }

        public string PrimaryAreaThirdLineLabel
        {
            get { return _primaryAreaThirdLineLabel; }
            set
            {
                ChangeProperty(ref _primaryAreaThirdLineLabel, value);
            }
        }

        public string ExtendedAreaFirstLine
        {
            get { return _extendedAreaFirstLine; }
            set
            {
                ChangeProperty(ref _extendedAreaFirstLine, value);
            }
        }

        public string ExtendedAreaFirstLineLabel
        {
            get { return _extendedAreaFirstLineLabel; }
            set
            {
                ChangeProperty(ref _extendedAreaFirstLineLabel, value);
            }
        }

        public string ExtendedAreaSecondLine
        {
            get { return _extendedAreaSecondLine; }
            set
            {
                ChangeProperty(ref _extendedAreaSecondLine, value);
            }
        }

        public string ExtendedAreaSecondLineLabel
        {
            get { return _extendedAreaSecondLineLabel; }
            set
            {
                ChangeProperty(ref _extendedAreaSecondLineLabel, value);
            }
        }

        public string ExtendedAreaThirdLine
        {
            get { return _extendedAreaThirdLine; }
            set
            {
                ChangeProperty(ref _extendedAreaThirdLine, value);
            }
        }

        public string ExtendedAreaThirdLineLabel
        {
            get { return _extendedAreaThirdLineLabel; }
            set
            {
                ChangeProperty(ref _extendedAreaThirdLineLabel, value);
            }
        }

        public ImageSource DeviceImage
        {
            get { return _deviceImage.Value; }
        }

        /// <summary>
        /// The area is shown unless a caller sets this to false.
        /// </summary>
        private bool _showIdentificationArea = true;

        public bool ShowIdentificationArea
        {
            get { return _showIdentificationArea; }
            set { ChangeProperty(ref _showIdentificationArea, value); }
        }
        /// <summary>
        /// Set by the creator or by UpdateData; it raises no PropertyChanged.
        /// </summary>
        public string DeviceImagePath { get; set; }
        #endregion

        /// <summary>
        /// Maps device name and description onto the first two primary lines; for every other line
        /// the pair's Key goes to the label property and its Value to the text property.
        /// PrimaryAreaSecondLineLabel and ShowIdentificationArea are not touched and keep their
        /// current values.
        /// </summary>
        public void UpdateData(IdentificationData identificationData)
        {
            PrimaryAreaFirstLine = identificationData.DeviceName;
            PrimaryAreaSecondLine = identificationData.DeviceDescription;
            PrimaryAreaThirdLineLabel = identificationData.PrimaryAreaThirdLine.Key;
            PrimaryAreaThirdLine = identificationData.PrimaryAreaThirdLine.Value;
            ExtendedAreaFirstLineLabel = identificationData.ExtendedAreaFirstLine.Key;
            ExtendedAreaFirstLine = identificationData.ExtendedAreaFirstLine.Value;
            ExtendedAreaSecondLineLabel = identificationData.ExtendedAreaSecondLine.Key;
            ExtendedAreaSecondLine = identificationData.ExtendedAreaSecondLine.Value;
            ExtendedAreaThirdLineLabel = identificationData.ExtendedAreaThirdLine.Key;
            ExtendedAreaThirdLine = identificationData.ExtendedAreaThirdLine.Value;
            // Set last and without notification; it only changes DeviceImage if the image has not
            // been read yet.
            DeviceImagePath = identificationData.DeviceImagePath;
        }

        /// <summary>
        /// Compares with object.Equals, so strings are compared by content and an unchanged value
        /// raises nothing; CallerMemberName fills in the calling property's name, which is the name
        /// bindings listen for.
        /// </summary>
        private void ChangeProperty<T>(ref T backingField, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(backingField, value))
            {
                return;
            }

            backingField = value;

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
