/*
 * Chooses data template keys for the read-only view of the parameterization page. It handles
 * layout groups and parameter pair tables itself and passes everything else to
 * ReadOnlyDataTemplateMapping.
 */
using Telsarel.Dtm.Act20pPriveLor.Gui.ParameterPairTableControl;
using Telsarel.Dtm.Common.Gui;
using Telsarel.Dtm.Common.Gui.Controls;

namespace Telsarel.Dtm.Act20pPriveLor.Gui.Parameterization
{
    public class ParameterisationPageReadOnlyDataTemplateMapping : IDataTemplateMapping
    {
        private readonly IDataTemplateMapping _defaultDataTemplateMapping;
        public ParameterisationPageReadOnlyDataTemplateMapping()
        {
            _defaultDataTemplateMapping = new ReadOnlyDataTemplateMapping();
        }
        public string GetTemplateName(object viewModel)
        {
            var layoutVm = viewModel as LayoutGroupVm;
            if (viewModel is LayoutGroupVm)
            {
                // Only level 1 gets the first-level template; any other level, including 0 and 3,
                // uses the second-level one.
                return layoutVm.Level == 1 ? "ReadOnlyFirstLevelLayoutGroupDataTemplate" : "ReadOnlySecondLevelLayoutGroupDataTemplate";
            }
            if (viewModel is ParameterPairTableVm)
            {
                return "ParameterPairTableReadOnlyDataTemplate";
            }
            return _defaultDataTemplateMapping.GetTemplateName(viewModel);
        }
    }
}
