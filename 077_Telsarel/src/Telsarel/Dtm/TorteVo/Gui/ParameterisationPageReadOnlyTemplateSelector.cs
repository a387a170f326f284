/*
 * Chooses read-only data templates for the parameterisation page. The terminal connections model
 * and three checkbox ids get templates from the page's own resource dictionary. Any other checkbox
 * gets a yes/no template found from the container. Every remaining item goes to the base selector
 * built with the read-only mapping.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telsarel.Dtm.Common.Gui;
using Telsarel.Dtm.TorteVo.Gui.Controls.ViewModels;
using SydaRio.DtmManager.Gui.ViewModel;

namespace Telsarel.Dtm.TorteVo.Gui
{
    public class ParameterisationPageReadOnlyTemplateSelector : TemplateSelector
    {
        /// <summary>
        /// Loaded once per selector instance and searched by key on every selection.
        /// </summary>
        private readonly ResourceDictionary _resourceDictionary;

        public ParameterisationPageReadOnlyTemplateSelector() : base(new ReadOnlyDataTemplateMapping())
        {
            // The pack URI names the component assembly, so the dictionary loads only when that
            // assembly can be resolved. A missing resource fails here, at construction.
            _resourceDictionary = new ResourceDictionary { Source = new Uri("pack://application:,,,/Telsarel.Dtm.TorteVo.Gui;component/Parameterisation/ParameterisationPageDataTemplates.xaml") };
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // This test comes before the checkbox tests, so the terminal connections group never
            // falls through to the base mapping.
            if (item is TerminalConnectionsControlModel)
            {
                return (DataTemplate)_resourceDictionary["TerminalConnectionsGroupDataTemplate"];
            }
            if (item is CheckBoxControlViewModel)
            {
                // The cast cannot yield null here, because the type test above has already
                // succeeded.
                CheckBoxControlViewModel checkboxControlViewModel = item as CheckBoxControlViewModel;
                // The ids are compared ordinally and case-sensitively; each matched id gets its
                // own read-only template.
                if (checkboxControlViewModel.Id == "ThreeWireSensing")
                {
                    return (DataTemplate)_resourceDictionary["ReadOnlyBoolean3WireSensingAlarmParameterTemplate"];
                }
                if (checkboxControlViewModel.Id == "Alarm2SameAsAlarm1")
                {
                    return (DataTemplate)_resourceDictionary["ReadOnlyBooleanCopyAlarm1SettingsParameterTemplate"];
                }
                if (checkboxControlViewModel.Id == "Inhibit")
                {
                    return (DataTemplate)_resourceDictionary["ReadOnlyBooleanInhibitAlarmParameterTemplate"];
                }
                // FindResource searches upward from the container and throws if the key is not
                // found. A container that is not a FrameworkElement throws on the cast.
                return (DataTemplate)((FrameworkElement)container).FindResource("ReadOnlyYesNoBooleanParameterTemplate");
            }
            // Items of every other type use whatever the read-only mapping supplies.
            return base.SelectTemplate(item, container);
        }
    }
}
