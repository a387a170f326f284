/*
 * Picks the resource key of a help-pane data template for a view model by testing its type in a
 * fixed order and returning the first match. Every path returns a non-null name, and any unmatched
 * object, null included, gets the plain parameter template.
 */
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.Common.Gui.Controls;

namespace Telsarel.Dtm.Common.Gui
{
    public class HelpPaneDataTemplateMapping : IDataTemplateMapping
    {
        #region IDataTemplateMapping Members

        public string GetTemplateName(object viewModel)
        {
            var layoutViewModel = viewModel as LayoutGroupVm;
            // Only level 1 selects the first-level group template; any other level, such as 0 or
            // 2, selects the second-level one.
            if (layoutViewModel != null)
            {
                // Can't compare with LayoutGroupVm.DefaultLevel because this is no constant expression.
                return layoutViewModel.Level == 1
                           ? "HelpPaneFirstLevelLayoutGroupDataTemplate"
                           : "HelpPaneSecondLevelLayoutGroupDataTemplate";
            }
            if (viewModel is ParameterPairVm)
            {
                return "HelpPaneParameterPairTemplate";
            }
            // This is tested before the plain combo box type, so an object matching both gets the
            // grouped template.
            if (viewModel is GroupedComboBoxControlViewModel)
            {
                return "HelpPaneGroupedChoiceParameterTemplate";
            }
            if (viewModel is ComboBoxControlViewModel)
            {
                return "HelpPaneChoiceParameterTemplate";
            }
            if (viewModel is CheckBoxControlViewModel)
            {
                return "HelpPaneParameterTemplate";
            }
            return "HelpPaneParameterTemplate";
        }
        #endregion IDataTemplateMapping Members
    }
}
