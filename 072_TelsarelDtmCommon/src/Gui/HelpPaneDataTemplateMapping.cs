using Telsarel.Dtm.Common.Gui.Controls;

namespace Telsarel.Dtm.Common.Gui
{
    /// <summary>
    /// Provides the default naming strategy to associate 
    /// <see cref="ControlViewModel"/> with the appropriate Data Template for
    /// the help pane.
    /// </summary>
    public class HelpPaneDataTemplateMapping : IDataTemplateMapping
    {
        /// <summary>
        /// Maps a view model to the resource key of its help pane data template, or to null when
        /// none applies. Layout groups are chosen by level. Parameter types are tested in a fixed
        /// order, and the first match wins.
        /// </summary>
        public string GetTemplateName(object viewModel)
        {
            var layoutGroupViewModel = viewModel as LayoutGroupVm;
            if (layoutGroupViewModel != null)
            {
                // Level 1 gives the first-level help template; every other level gives the
                // second-level one.
                return layoutGroupViewModel.Level == 1
                    ? "HelpPaneFirstLevelLayoutGroupDataTemplate"
                    : "HelpPaneSecondLevelLayoutGroupDataTemplate";
            }

            if (viewModel is ParameterPairVm)
            {
                return "HelpPaneParameterPairTemplate";
            }
            else if (viewModel is SydaRio.DtmManager.Gui.ViewModel.ComboBoxControlViewModel)
            {
                return "HelpPaneChoiceParameterTemplate";
            }
            else if (viewModel is SydaRio.DtmManager.Gui.ViewModel.ParameterControlViewModel)
            {
                // Reached only after the combo box test, so every other ParameterControlViewModel
                // shares this generic help template.
                return "HelpPaneParameterTemplate";
            }

            return null;
        }
    }
}
