using System.ComponentModel;

namespace Telsarel.Dtm.Common.Gui.Controls
{
    /// <summary>
    /// Interface of the identification overview on the left side of every DTM UI page.
    /// </summary>
    /// <remarks>
    /// The default implementation of this interface is using the Header text format of the offline device profile.
    /// </remarks>
    public interface IIdentificationAreaVm : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the text for the first line. (e.g. DeviceFamily.DeviceName)
        /// </summary>
        string PrimaryAreaFirstLine { get; }

        /// <summary>
        /// Gets the text for the second line. (e.g. MACID: 01)
        /// </summary>
        string PrimaryAreaSecondLine { get; }

        /// <summary>
        /// Gets the text for the label of the second line. (e.g. MACID)
        /// </summary>
        string PrimaryAreaSecondLineLabel { get; }

        /// <summary>
        /// Gets the text for the third line. (e.g. IP-Address)
        /// </summary>
        string PrimaryAreaThirdLine { get; }

        /// <summary>
        /// Gets the text for the label of the third line. (e.g. IP Address)
        /// </summary>
        string PrimaryAreaThirdLineLabel { get; }

        /// <summary>
        /// Gets the text for the first line.
        /// </summary>
        string ExtendedAreaFirstLine { get; }

        /// <summary>
        /// Gets the text for the label of the first line. (e.g. MACID)
        /// </summary>
        string ExtendedAreaFirstLineLabel { get; }

        /// <summary>
        /// Gets the text for the second line. (e.g. Firmware f1.1.1)
        /// </summary>
        string ExtendedAreaSecondLine { get; }

        /// <summary>
        /// Gets the text for the label of the second line. (e.g. Firmware)
        /// </summary>
        string ExtendedAreaSecondLineLabel { get; }

        /// <summary>
        /// Gets the text for the third line. (e.g. Firmware f1.1.1)
        /// </summary>
        string ExtendedAreaThirdLine { get; }

        /// <summary>
        /// Gets the text for the label of the third line. (e.g. Firmware)
        /// </summary>
        string ExtendedAreaThirdLineLabel { get; }

        /// <summary>
        /// Gets the URI for an device image displayed beside the other identification data.
        /// </summary>
        string? DeviceImagePath { get; }

        /// <summary>
        /// Gets the indicator to show optional third column in details area to display identification data.
        /// </summary>
        bool ShowIdentificationArea { get; }
    }
}
