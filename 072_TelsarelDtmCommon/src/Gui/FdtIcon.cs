using Telsarel.Dtm.Common.Gui.PresentationModel;

namespace Telsarel.Dtm.Common.Gui
{
    /// <summary>
    /// Icon identifiers for state information in DTM browser.
    /// </summary>
    public enum FdtIcon
    {
        /// <summary>
        /// No Icon is Used.
        /// </summary>
        None,

        /// <summary>
        /// Set when device in device type manager shows different data set settings than those displayed int the offline
        /// persistent dataset.
        /// </summary>
        DataSetUnequalDevice,

        /// <summary>
        /// Set in offline mode when devicetype could not be determined in online mode.
        /// </summary>
        Disconnected
    }
}
