/*
 * Chooses data template resource keys for editable parameterization page view models, handling
 * device-specific cases before falling back to DefaultDataTemplateMapping.
 */
using Telsarel.Dtm.Act20pPriveLor.Gui.ParameterPairTableControl;
using Telsarel.Dtm.Act20pPriveLor.Gui.TerminalConnection;
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.Common.Gui;

namespace Telsarel.Dtm.Act20pPriveLor.Gui.Parameterization
{
    public class ParameterisationPageDataTemplateMapping : IDataTemplateMapping
    {
        private readonly IDataTemplateMapping _defaultDataTemplateMapping;

        public ParameterisationPageDataTemplateMapping()
        {
            _defaultDataTemplateMapping = new DefaultDataTemplateMapping();
        }

        public string GetTemplateName(object viewModel)
        {
            if (viewModel is ComboBoxControlViewModel)
            {
                // Small choice lists are shown as radio buttons: a combo box with 2 items gets
                // RadioButtonChoiceParameterTemplate, while one with 3 goes to the default
                // mapping. This check comes first, so a combo box view model never reaches the
                // later cases.
                if ((viewModel as ComboBoxControlViewModel).Items.Count < 3)
                {
                    return "RadioButtonChoiceParameterTemplate";
                }
                else
                {
                    return this._defaultDataTemplateMapping.GetTemplateName(viewModel);
                }

            }
            if (viewModel is Act20pPriveLorTerminalConnectionControlViewModel)
            {
                return "TerminalConnectionsGroupDataTemplate";
            }
            else if (viewModel is ParameterPairTableVm)
            {
                return "ParameterPairTableDataTemplate";
            }

            return _defaultDataTemplateMapping.GetTemplateName(viewModel);
        }
    }
}
