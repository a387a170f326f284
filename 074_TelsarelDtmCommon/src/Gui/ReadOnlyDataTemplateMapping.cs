/*
 * Maps a view model to the resource key of its read-only data template by testing its type in a
 * fixed order and returning the first match. Any other object, null included, yields null, and
 * TemplateSelector then falls back to the base selection.
 */
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.Common.Gui.Controls;

namespace Telsarel.Dtm.Common.Gui
{
    public class ReadOnlyDataTemplateMapping : IDataTemplateMapping
    {
        #region IDataTemplateMapping Members

        public string GetTemplateName(object viewModel)
        {
            var layoutViewModel = viewModel as LayoutGroupVm;
            // Level 1 selects the first-level group template; every other level selects the
            // second-level one.
            if (layoutViewModel != null)
            {
                // Can't compare with LayoutGroupVm.DefaultLevel because this is no constant expression.
                return layoutViewModel.Level == 1
                           ? "ReadOnlyFirstLevelLayoutGroupDataTemplate"
                           : "ReadOnlySecondLevelLayoutGroupDataTemplate";
            }
            if (viewModel is ParameterPairVm)
            {
                return "ReadOnlyParameterPairTemplate";
            }
            // This is tested before the combo box and check box types, so an object matching
            // several of them gets the text template.
            if (viewModel is TypedParameterControlViewModel<string>)
            {
                return "ReadOnlyTextParameterTemplate";
            }
            if (viewModel is GroupedComboBoxControlViewModel)
            {
                return "ReadOnlyChoiceParameterTemplate";
            }
            if (viewModel is ComboBoxControlViewModel)
            {
                return "ReadOnlyChoiceParameterTemplate";
            }
            if (viewModel is CheckBoxControlViewModel)
            {
                return "ReadOnlyBooleanParameterTemplate";
            }
            return null;
        }
        #endregion IDataTemplateMapping Members
    }
}
