using Cynorix.Dtm.Ui;

namespace Cynorix.ClrExtension
{
    /// <summary>
    /// Common interface of any UI Host Window.
    /// </summary>
    public interface IUiHost {
        /// <summary>
        /// Creates the host window.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <param name="uiStatus">The status.</param>
        /// <param name="standardActions">The standard actions.</param>
        /// <param name="customActions">The custom actions.</param>
        /// <returns>A host window reference</returns>
        IUiHostWindow CreateWindow(
            HostWindowConfiguration configuration,
            IUiStatusFacade uiStatus,
            IStandardActions standardActions, 
            IApplicationSpecificActions customActions);
    }
}
