/*
 * Gives the XAML designer an identification area filled with fixed placeholder texts and a bundled
 * sample device image. Every getter returns a constant, so no value ever changes. For that reason,
 * the PropertyChanged event ignores subscribers.
 */
namespace Telsarel.Dtm.Common.Gui.Controls.DesignTime
{
    using System;
    using System.Windows.Media;

    /// <summary>
    /// View model for use during design time in Xaml designer / blend.
    /// </summary>
    public class DesignTimeIdentificationAreaVm : IIdentificationAreaVm
    {
        public DesignTimeIdentificationAreaVm()
        {
            // The image comes from a pack URI into the named assembly's resources. The constructor
            // therefore needs that resource to be present in that assembly.
            DeviceImage = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Telsarel.Dtm.Common.TorteVo;component/Gui/Controls/DesignTime/SampleDeviceImage.png") );
        }

        /// <summary>
        /// The accessors are empty because nothing here changes. Handlers are dropped instead of
        /// stored.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
          add { }
          remove { }
        }

        public string PrimaryAreaFirstLine
        {
          get { return "The device name"; }
        }

        public string PrimaryAreaSecondLine
        {
          get { return "The device description"; }
        }

        /// <summary>
        /// Returns null, while every other label returns text. The designer therefore also shows a
        /// line without a label.
        /// </summary>
        public string PrimaryAreaSecondLineLabel
        {
          get { return null; }
        }

        public string PrimaryAreaThirdLine
        {
            get { return "Content of the third line"; }
        }

        public string PrimaryAreaThirdLineLabel
        {
            get { return "Third label"; }
        }

        public string ExtendedAreaFirstLine
        {
            get { return "Extended Area 1st Line"; }
        }

        public string ExtendedAreaFirstLineLabel
        {
            get { return "lbl1"; }
        }

        public string ExtendedAreaSecondLine
        {
            get { return "Extended Area 2nd Line"; }
        }

        public string ExtendedAreaSecondLineLabel
        {
            get { return "lbl2"; }
        }

        public string ExtendedAreaThirdLine
        {
            get { return "Extended Area 3rd Line"; }
        }

        public string ExtendedAreaThirdLineLabel
        {
            get { return "lbl3"; }
        }

        public ImageSource DeviceImage { get; private set; }

        /// <summary>
        /// Always true, so the designer always shows the area.
        /// </summary>
        public bool ShowIdentificationArea
        {
            get { return true; }
        }
    }
}
