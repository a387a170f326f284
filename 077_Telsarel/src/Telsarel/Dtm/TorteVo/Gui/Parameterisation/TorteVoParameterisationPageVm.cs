using System.Collections.Generic;
using System.Windows.Controls;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.Gui.PresentationModel;
using Telsarel.Dtm.Common.Gui.UiFunctions;

namespace Telsarel.Dtm.TorteVo.Gui.Parameterisation
{
    /// <summary>
    /// The parameterisation page of the offline and online operation functions; it shows the
    /// device's parameter model through the given screen definition and data source.
    /// </summary>
    public class TorteVoParameterisationPageVm : ParameterisationPageVm
    {
        public TorteVoParameterisationPageVm(
            IEnumerable<ParameterDefinition> parameterModel,
            ScreenDefinition screenDefinition,
            DataSource dataSource,
            DataTemplateSelector templateSelector,
            IScreenModelToViewModelMapping screenModelToViewModelMapping,
            DataTemplateSelector readOnlyDataTemplateSelector)
            : base(parameterModel, screenDefinition, dataSource, templateSelector, screenModelToViewModelMapping, readOnlyDataTemplateSelector)
        {
        }
    }
}
