using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Telsarel.Dtm.Common.Gui.UiFunctions.CompareUi;
using Telsarel.Dtm.Act20pPriveLor.Shared.Definitions;

namespace Telsarel.Dtm.Act20pPriveLor.Gui.Compare
{
    /// <summary>
    ///     Defines the configuration comparison user interface function inside the DTM and provides the user interface component used to create the associated user interface.
    /// </summary>
    [DtmUserInterfaceFunctionControl(Fdt.Deployment.UiControlType.WPF, IsModal = true)]
    [DtmUserInterfaceFunction(StandardFunctions.CompareOnline)]
    public class CompareUiFunction : CompareUiFunctionBase
    {
        /// <summary>
        ///     Initializes a new instance of the  <see cref="CompareUiFunction" /> class.
        /// </summary>
        public CompareUiFunction()
        {
            // This call runs after the parameterless CompareUiFunctionBase constructor, and it is
            // the same setup the observe function performs.
            Definitions.EnableUriSupportAndLoadRequiredAssemblies();
        }
    }
}
