/*
 * Chooses the data template for editable view models. A layout group with id
 * "AlarmRelayMappingScreenGroup" gets the check box group template, and any other view model goes
 * to the default mapping.
 */
using Telsarel.Dtm.Common.Gui;
using Telsarel.Dtm.Common.Gui.Controls;

namespace Telsarel.Dtm.Act20cCM.Gui
{
    public class CmDataTemplateMapping : IDataTemplateMapping
    {
        private readonly IDataTemplateMapping _defaultDataTemplateMapping = new DefaultDataTemplateMapping();

        public string GetTemplateName(object viewModel)
        {
            if (viewModel is LayoutGroupVm layoutGroupVm && layoutGroupVm.Id == "AlarmRelayMappingScreenGroup")
            {
                return "CheckboxGroupDataTemplate";
            }

            return _defaultDataTemplateMapping.GetTemplateName(viewModel);
        }
    }
}
