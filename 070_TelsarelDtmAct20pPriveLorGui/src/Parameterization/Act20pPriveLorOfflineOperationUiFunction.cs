/*
 * Registers the offline parameterization user interface function, identified as 5 and rendered
 * with WPF. It hands the base class a view model and a view-creating delegate, both taken from a
 * GUI factory.
 */
using System.Windows;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.Gui.UiFunctions.ParameterizeUi;
using Fdt.Deployment;
using Telsarel.Dtm.Common.Gui.PresentationModel;
using Telsarel.Dtm.Common.Gui.UiFunctions;

namespace Telsarel.Dtm.Act20pPriveLor.Gui.Parameterization
{
    [DtmUserInterfaceFunction(5)]
    [DtmUserInterfaceFunctionControl(UiControlType.WPF)]
    public class Act20pPriveLorOfflineOperationUiFunction : ParameterizeUiFunctionBase
    {
        public Act20pPriveLorOfflineOperationUiFunction()
            : this(new Act20pPriveLorGuiFactory())
        {
        }
        /// <summary>
        /// The view model is built right away, but the view factory is passed as a method group.
        /// The view is created only when the base class invokes it.
        /// </summary>
        public Act20pPriveLorOfflineOperationUiFunction(IGuiFactory guiFactory)
            : base(guiFactory.CreateOfflineParameterUiViewModel(), guiFactory.CreateOfflineParameterUiView)
        {
        }
    }
}
