using System;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Telsarel.Dtm.Common.Gui.Controls.DesignTime
{
    /// <summary>
    /// defines a class capable of providing a design time IIdentificationArea VM which shows texts and images that have been set in
    /// <see cref="IIdentificationAreaVm"/> properties
    /// </summary>
    public class DesignTimeIdentificationAreaVm : IIdentificationAreaVm, INotifyPropertyChanged
    {
        #region constants

        /// <summary>
        /// defines the path to an image which will be used as the device image
        /// </summary>
        private const string ImagePath = @"pack://application:,,,/Telsarel.Dtm.Common.CcStation;component/Gui/Controls/DesignTime/SampleDeviceImage.png";

        #endregion

        #region constructor

        /// <summary>
        /// initializes a new instance of the <see cref="DesignTimeIdentificationAreaVm"/> class.
        /// </summary>
        public DesignTimeIdentificationAreaVm()
        {
            // The pack URI needs the named assembly and resource to load; if either cannot be
            // found, creating the view model fails.
            this.DeviceImage = new BitmapImage(new Uri(ImagePath));
        }

        #endregion

        #region IIdentificationAreaVm Members

        /// <summary>
        /// Not raised, the design time values never change
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Empty accessors drop every subscription; the values are fixed, so no change is ever
            // raised.
            add { }

            remove { }
        }

        /// <summary>
        /// Gets or sets the text shown on the first primary area line
        /// </summary>
        public string PrimaryAreaFirstLine
        {
            get { return "The device name"; }
        }

        /// <summary>
        /// Gets or sets the text shown on the second primary area line
        /// </summary>
        public string PrimaryAreaSecondLine
        {
            get { return "The device description"; }
        }

        /// <summary>
        /// Gets or sets the text shown as the label for the second line
        /// </summary>
        public string PrimaryAreaSecondLineLabel
        {
            // Null leaves the label for the second line with no text, unlike the other lines.
            get { return null; }
        }

        /// <summary>
        /// Gets or sets the text shown on the third primary area line
        /// </summary>
        public string PrimaryAreaThirdLine
        {
            get { return "Content of the third line"; }
        }

        /// <summary>
        /// Gets or sets the text shown as the label for the third line
        /// </summary>
        public string PrimaryAreaThirdLineLabel
        {
            get { return "Third label"; }
        }

        /// <summary>
        /// Gets or sets the text shown on the first extended area line
        /// </summary>
        public string ExtendedAreaFirstLine
        {
            get { return "Extended Area 1st Line"; }
        }

        /// <summary>
        /// Gets or sets the text shown as the label for the first extended area line
        /// </summary>
        public string ExtendedAreaFirstLineLabel
        {
            get { return "lbl1"; }
        }

        /// <summary>
        /// Gets or sets the text shown on the second extended area line
        /// </summary>
        public string ExtendedAreaSecondLine
        {
            get { return "Extended Area 2nd Line"; }
        }

        /// <summary>
        /// Gets or sets the text shown as the label for the second extended area line
        /// </summary>
        public string ExtendedAreaSecondLineLabel
        {
            get { return "lbl2"; }
        }

        /// <summary>
        /// Gets or sets the text shown on the third extended area line
        /// </summary>
        public string ExtendedAreaThirdLine
        {
            get { return "Extended Area 3rd Line"; }
        }

        /// <summary>
        /// Gets or sets the text shown as the label for the third extended area line
        /// </summary>
        public string ExtendedAreaThirdLineLabel
        {
            get { return "lbl3"; }
        }

        /// <summary>
        /// Gets or sets the full path of an image file which needs to be shown as as device image
        /// </summary>
        public string DeviceImagePath
        {
            // The same pack URI that DeviceImage is loaded from, so the path and the image always
            // match.
            get { return ImagePath;        }
        }

        /// <summary>
        /// Gets or sets the image to show an a device image
        /// </summary>
        public ImageSource DeviceImage { get; private set; }

        /// <summary>
        /// Gets or sets whether to show the identification area
        /// </summary>
        public bool ShowIdentificationArea
        {
            // Always true, so the area is always shown in the designer.
            get { return true; }
        }
        #endregion
    }
}
