namespace Telsarel.Dtm.Common.Gui.Controls
{
    using System.ComponentModel;
    using System.Windows.Media;

    /// <summary>
    /// Interace for view models for device identifications.
    /// </summary>
    public interface IIdentificationAreaVm : INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// Gets the firstline of the primary identification area.
        /// </summary>
        string PrimaryAreaFirstLine { get; }

        /// <summary>
        /// Gets the second line of the primary identification area.
        /// </summary>
        string PrimaryAreaSecondLine { get; }

        /// <summary>
        /// Gets the label of the second line of the primary identification area.
        /// </summary>
        string PrimaryAreaSecondLineLabel { get; }

        /// <summary>
        /// Gets the thirs line of the primary identification area.
        /// </summary>
        string PrimaryAreaThirdLine { get; }

        /// <summary>
        /// Gets the lable of the thirs line of the primary identification area.
        /// </summary>
        string PrimaryAreaThirdLineLabel { get; }

        /// <summary>
        /// Gets the first line of the extended identification area.
        /// </summary>
        string ExtendedAreaFirstLine { get; }

        /// <summary>
        /// Gets the label of the first line of the extended identification area.
        /// </summary>
        string ExtendedAreaFirstLineLabel { get; }
        
        /// <summary>
        /// Gets the second line of the extended identification area.
        /// </summary>
        string ExtendedAreaSecondLine { get; }

        /// <summary>
        /// Gets the label of the second line of the extended identification area.
        /// </summary>
        string ExtendedAreaSecondLineLabel { get; }
        
        /// <summary>
        /// Gets the thrid line of the extended identification area.
        /// </summary>
        string ExtendedAreaThirdLine { get; }

        /// <summary>
        /// Gets the label of the thrid line of the extended identification area.
        /// </summary>
        string ExtendedAreaThirdLineLabel { get; }

        /// <summary>
        /// Gets the device image picture.
        /// </summary>
        ImageSource DeviceImage { get; }

        /// <summary>
        /// This flag tells the gui if the identification will be shown.
        /// </summary>
        bool ShowIdentificationArea { get; }

        #endregion Properties
    }
}
