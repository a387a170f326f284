using Cynorix.ClrExtension;
using Cynorix.Dtm.Ui;

namespace Cynorix.ClrExtension.Common.Surrogate
{
    /// <summary>
    /// Creates the windows that show DTM user interfaces inside the surrogate process.
    /// </summary>
    internal class UiHost : IUiHost
    {
        public IUiHostWindow CreateWindow(HostWindowConfiguration configuration, IUiStatusFacade uiStatus, IStandardActions standardActions, IApplicationSpecificActions customActions)
        {
            return new UiHostWindow(configuration);
        }
    }
}
