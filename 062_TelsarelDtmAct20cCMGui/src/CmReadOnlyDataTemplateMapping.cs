/*
 * Chooses the data template for read-only view models. A layout group with id
 * "AlarmRelayMappingScreenGroup" gets the read-only check box group template, and everything else
 * goes to ReadOnlyDataTemplateMapping.
 */
using Telsarel.Dtm.Common.Gui;
using Telsarel.Dtm.Common.Gui.Controls;

namespace Telsarel.Dtm.Act20cCM.Gui
{
    public class CmReadOnlyDataTemplateMapping : IDataTemplateMapping
    {
        private readonly IDataTemplateMapping _defaultDataTemplateMapping = new ReadOnlyDataTemplateMapping();

        public string GetTemplateName(object viewModel)
        {
            if (viewModel is LayoutGroupVm layoutGroupVm && layoutGroupVm.Id == "AlarmRelayMappingScreenGroup")
            {
                return "ReadOnlyCheckboxGroupDataTemplate";
            }

            return _defaultDataTemplateMapping.GetTemplateName(viewModel);
        }
    }
}
