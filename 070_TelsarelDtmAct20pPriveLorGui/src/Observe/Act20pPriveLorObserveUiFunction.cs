using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi;
using Telsarel.Dtm.Act20pPriveLor.Shared.Definitions;

namespace Telsarel.Dtm.Act20pPriveLor.Gui.Observe
{
    /// <summary>
    ///     Defines the observe user interface function inside the DTM and provides the user interface component used to create the associated user interface.
    ///     This class receives an instance of <see cref="Act20pPriveLorObserveUiViewModel" />.
    /// </summary>
    [DtmUserInterfaceFunctionControl(Fdt.Deployment.UiControlType.WPF)]
    [DtmUserInterfaceFunction(StandardFunctions.ProcessObservation)]
    public class Act20pPriveLorObserveUiFunction : ObserveUiFunction
    {
        /// <summary>
        ///     Initializes a new instance of the  <see cref="Act20pPriveLorObserveUiFunction" /> class.
        /// </summary>
        public Act20pPriveLorObserveUiFunction()
            : base(new Act20pPriveLorObserveUiViewModel())
        {
            // The base constructor runs first, so the observe view model is created before this
            // call sets up URI support and loads the required assemblies.
            Definitions.EnableUriSupportAndLoadRequiredAssemblies();
        }
    }
}
