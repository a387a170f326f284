/*
 * Maps a view model to the resource key of the data template that edits it in the parameterization
 * view. It returns null when no name applies, so the caller can fall back. Layout groups are split
 * by nesting level. Parameter view models are matched by type in a fixed order, and the first
 * match wins.
 */
namespace Telsarel.Dtm.Common.Gui
{
    using Telsarel.Dtm.Common.Gui.Controls;

    /// <summary>
    /// Provides the default naming strategy to associate 
    /// <see cref="ControlViewModel"/> with the appropriate Data Template for the parameterization
    /// view.
    /// </summary>
    public class DefaultDataTemplateMapping : IDataTemplateMapping
    {
        public string GetTemplateName(object viewModel)
        {
            var layoutGroupViewModel = viewModel as LayoutGroupVm;
            if (layoutGroupViewModel != null)
            {
                // Only Level 1 gets the first-level template; any other level, such as 0 or 2,
                // gets the second-level one.
                return layoutGroupViewModel.Level == 1
                    ? "FirstLevelLayoutGroupDataTemplate"
                    : "SecondLevelLayoutGroupDataTemplate";
            }

            if (viewModel is ParameterPairVm)
            {
                return "ParameterPairTemplate";
            }
            else if (viewModel is SydaRio.DtmManager.Gui.ViewModel.TypedParameterControlViewModel<string>)
            {
                return "TextParameterTemplate";
            }
            else if (viewModel is GroupedComboBoxControlViewModel)
            {
                return "GroupedChoiceParameterTemplate";
            }
            else if (viewModel is SydaRio.DtmManager.Gui.ViewModel.ComboBoxControlViewModel)
            {
                return "ChoiceParameterTemplate";
            }
            else if (viewModel is SydaRio.DtmManager.Gui.ViewModel.CheckBoxControlViewModel)
            {
                return "BooleanParameterTemplate";
            }

            // Null covers null input and every unmatched type; TemplateSelector then defers to its
            // base selection instead of looking up a resource.
            return null;
        }
    }
}
