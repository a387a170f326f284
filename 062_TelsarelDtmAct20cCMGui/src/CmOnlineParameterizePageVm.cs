using System.Collections.Generic;
using System.Windows.Controls;
using Cynorix.Dtm;
using Fdt;
using SydaRio.DtmManager.Gui.ViewModel;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.Gui.PresentationModel;
using Telsarel.Dtm.Common.Gui.UiFunctions;
using Telsarel.Dtm.Common.Gui.UiFunctions.ParameterizeUi;

namespace Telsarel.Dtm.Act20cCM.Gui
{
    /// <summary>
    /// The CM's online parameterize page: its text boxes come from the CM screen mapping (scaled-int
    /// and device-only parameters), and its parameters are read from the device when it is shown.
    /// </summary>
    internal class CmOnlineParameterizePageVm : ParameterizationPageVm
    {
        public CmOnlineParameterizePageVm(IEnumerable<ParameterDefinition> parameterModel, ScreenDefinition screenDefinition, DataSource dataSource, DataTemplateSelector templateSelector, IScreenModelToViewModelMapping screenModelToViewModelMapping, DataTemplateSelector readOnlyDataTemplateSelector)
            : base(parameterModel, screenDefinition, dataSource, templateSelector, screenModelToViewModelMapping, readOnlyDataTemplateSelector)
        {
        }

        /// <summary>
        /// The business logic reads the page's parameters from the device into the online dataset and
        /// reports them changed, upon which the page is refreshed.
        /// </summary>
        public override void PageControlLoaded()
        {
            base.PageControlLoaded();
            SendRequestMessages(new FdtList<DtmRequestMessage> { new InitOnlineUiRequest(GetInvokeId(), GetControlDataIds()) });
        }

        protected override ControlViewModel CreateTextBoxControlViewModel(string parameterId, TextBoxType textBoxType)
        {
            return CmScreenModelToViewModelMapping.CreateTextBoxControlViewModel(parameterId, textBoxType);
        }
    }
}
