namespace Telsarel.Dtm.Common.Gui
{
    using System;
    using Telsarel.Dtm.Common.Gui.Controls;

    /// <summary>
    /// This data template mapping is used for offline or online observation.
    /// All controls show the current value, no control is editable.
    /// </summary>
    public class ReadOnlyDataTemplateMapping : IDataTemplateMapping
    {
        /// <summary>
        /// Maps a view model to the resource key of a read-only template for observing current
        /// values, or to null when none applies. Layout groups go by level, and parameter types are
        /// tested in order with the first match winning. Grouped and plain combo boxes share the
        /// read-only choice template, except for one combo box family singled out by its Id prefix.
        /// </summary>
        public string GetTemplateName(object viewModel)
        {
            var layoutGroupViewModel = viewModel as LayoutGroupVm;
            if (layoutGroupViewModel != null)
            {
                // Level 1 picks the first-level template; any other level picks the second-level
                // one.
                return layoutGroupViewModel.Level == 1
                    ? "ReadOnlyFirstLevelLayoutGroupDataTemplate"
                    : "ReadOnlySecondLevelLayoutGroupDataTemplate";
            }

            if (viewModel is ParameterPairVm)
            {
                return "ReadOnlyParameterPairTemplate";
            }
            else if (viewModel is SydaRio.DtmManager.Gui.ViewModel.TypedParameterControlViewModel<string>)
            {
                return "ReadOnlyTextParameterTemplate";
            }
            else if (viewModel is GroupedComboBoxControlViewModel)
            {
                return "ReadOnlyChoiceParameterTemplate";
            }
            
            var comboBoxControlViewModel = viewModel as SydaRio.DtmManager.Gui.ViewModel.ComboBoxControlViewModel;
            if (comboBoxControlViewModel != null)
            {
                // special treatment for this control to provide sensible text for status
                if (comboBoxControlViewModel.Id.StartsWith("NE107PrimDiagSetup", StringComparison.Ordinal))
                {
                    // The prefix test is ordinal and case-sensitive, so an Id such as
                    // NE107PrimDiagSetupX matches, while the same prefix in lowercase falls
                    // through to the plain choice template.
                    return "ReadOnlyDiagnosisSettingTemplate";
                }

                return "ReadOnlyChoiceParameterTemplate";
            }
            else if (viewModel is SydaRio.DtmManager.Gui.ViewModel.CheckBoxControlViewModel)
            {
                return "ReadOnlyBooleanParameterTemplate";
            }
            return null;
        }
    }
}
