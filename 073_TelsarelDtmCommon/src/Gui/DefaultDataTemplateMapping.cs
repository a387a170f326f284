/*
 * Picks the name of a data template for a view model and a work mode, so the view can look the
 * template up by that name. GetTemplateName tests the view model's type in a fixed order, then the
 * mode string: "Edit" and "Read" get their own templates, and any other mode gets the help pane
 * one. Objects of no listed type, null included, get "EmptyDataTemplate".
 */
using Telsarel.Dtm.Common.Gui.Controls;

namespace Telsarel.Dtm.Common.Gui
{
    using System.Windows;

    /// <summary>
    /// Return template name for a view model and work mode.
    /// </summary>
    public class DefaultDataTemplateMapping : IDataTemplateMapping
    {
        private string mode;

        public DefaultDataTemplateMapping()
        {
            // Reading these static members runs their types' static initialization when the
            // mapping is created; the values are not used.
            var packUriSchemeForceGlobalStaticConstructorCall = System.IO.Packaging.PackUriHelper.UriSchemePack;
            var applicationInstanceForceGlobalStaticConstructorCall = Application.Current;
        }

        /// <summary>
        /// Mode is compared case-sensitively, so "edit" does not match "Edit" and falls through to
        /// the help pane template.
        /// </summary>
        public string GetTemplateName(object viewModel, string mode)
        {
            var layoutGroupVm = viewModel as LayoutGroupVm;
            if (layoutGroupVm != null)
            {
                if (mode == "Edit")
                {
                    // Only level 1 counts as first level; any other level, such as 2 or 0, gives
                    // "SecondLevelLayoutGroupDataTemplate" in edit mode.
                    return layoutGroupVm.Level != 1 ? "SecondLevelLayoutGroupDataTemplate" : "FirstLevelLayoutGroupDataTemplate";
                }

                if (mode == "Read")
                {
                    return layoutGroupVm.Level != 1 ? "ReadOnlySecondLevelLayoutGroupDataTemplate" : "ReadOnlyFirstLevelLayoutGroupDataTemplate";
                }

                return layoutGroupVm.Level != 1 ? "HelpPaneSecondLevelLayoutGroupDataTemplate" : "HelpPaneFirstLevelLayoutGroupDataTemplate";
            }

            if (viewModel is ParameterPairVm)
            {
                if (mode == "Edit")
                {
                    return "ParameterPairTemplate";
                }

                if (mode == "Read")
                {
                    return "ReadOnlyParameterPairTemplate";
                }

                return "HelpPaneParameterPairTemplate";
            }

            if (viewModel is SydaRio.DtmManager.Gui.ViewModel.TextBoxControlViewModel)
            {
                if (mode == "Edit")
                {
                    return "TextParameterTemplate";
                }

                if (mode == "Read")
                {
                    return "ReadOnlyTextParameterTemplate";
                }

                return "HelpPaneParameterTemplate";
            }

            else if (viewModel is GroupedComboBoxControlViewModel)

            {
                // The grouped combo box model is tested before the plain combo box model, and the
                // first matching type test decides the template.
                if (mode == "Edit")
                {
                    return "GroupedChoiceParameterTemplate";
                }

                if (mode == "Read")
                {
                    // Read mode shares the plain choice template with ComboBoxControlViewModel;
                    // only edit and help pane templates differ.
                    return "ReadOnlyChoiceParameterTemplate";
                }

                return "HelpPaneGroupedChoiceParameterTemplate";
            }

            else if (viewModel is SydaRio.DtmManager.Gui.ViewModel.ComboBoxControlViewModel)

            {
                if (mode == "Edit")
                {
                    return "ChoiceParameterTemplate";
                }

                if (mode == "Read")
                {
                    return "ReadOnlyChoiceParameterTemplate";
                }

                return "HelpPaneChoiceParameterTemplate";
            }

            else if (viewModel is SydaRio.DtmManager.Gui.ViewModel.CheckBoxControlViewModel)
            {
                if (mode == "Edit")
                {
                    return "BooleanParameterTemplate";
                }

                if (mode == "Read")
                {
                    return "ReadOnlyBooleanParameterTemplate";
                }

                // Check boxes share the help pane template used for text boxes.
                return "HelpPaneParameterTemplate";
            }

            else
            {
                return "EmptyDataTemplate";
            }
        }
    }
}
