namespace Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi
{
    /// <summary>
    /// Universal interface for Process Data of a device. Used by ProcessDataUiControl and ProcessDataUiControlViewModel.
    /// </summary>
    public interface IProcessDataUi
    {
        /// <summary>
        /// Gets title that will be displayed in the view.
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Gets the main value updater.
        /// </summary>
        Updater MainValueUpdater { get; }

        /// <summary>
        /// Gets the detail value updater.
        /// </summary>
        Updater DetailValueUpdater { get; }

        /// <summary>
        /// Gets the gauge value updater.
        /// </summary>
        Updater GaugeValueUpdater { get; }

        /// <summary>
        /// Gets the trend data updater.
        /// </summary>
        Updater TrendDataUpdater { get; }

        /// <summary>
        /// Gets the type of the view in which this IProcessDataUi should be displayed.
        /// </summary>
        ProcessDataTypes ProcessDataType { get; }
    }
}
