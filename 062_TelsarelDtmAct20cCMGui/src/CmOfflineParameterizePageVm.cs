/*
 * Offline parameterize page view model that keeps the behaviour of ParameterizationPageVm except
 * how text box controls are made, which it hands to the static CmScreenModelToViewModelMapping.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using SydaRio.DtmManager.Gui.ViewModel;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.Gui.PresentationModel;
using Telsarel.Dtm.Common.Gui.UiFunctions;
using Telsarel.Dtm.Common.Gui.UiFunctions.ParameterizeUi;

namespace Telsarel.Dtm.Act20cCM.Gui
{
    /// <summary>
    /// The CM's offline parameterize page: its text boxes come from the CM screen mapping (scaled-int
    /// and device-only parameters).
    /// </summary>
    internal class CmOfflineParameterizePageVm : ParameterizationPageVm
    {
        /// <summary>
        /// Every argument goes unchanged to the base page.
        /// </summary>
        public CmOfflineParameterizePageVm(IEnumerable<ParameterDefinition> parameterModel, ScreenDefinition screenDefinition, DataSource dataSource, DataTemplateSelector templateSelector, IScreenModelToViewModelMapping screenModelToViewModelMapping, DataTemplateSelector readOnlyDataTemplateSelector)
            : base(parameterModel, screenDefinition, dataSource, templateSelector, screenModelToViewModelMapping, readOnlyDataTemplateSelector)
        {
        }

        /// <summary>
        /// Override of the base page's hook for building a text box control.
        /// </summary>
        protected override ControlViewModel CreateTextBoxControlViewModel(string parameterId, TextBoxType textBoxType)
        {
            // Only the parameter id and box type reach the CM mapping, so the data source and
            // mapping given to the constructor play no part in this call.
            return CmScreenModelToViewModelMapping.CreateTextBoxControlViewModel(parameterId, textBoxType);
        }
    }
}
