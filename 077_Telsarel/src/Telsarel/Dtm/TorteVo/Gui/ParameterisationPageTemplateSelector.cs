/*
 * Chooses editable data templates for the parameterisation page. The terminal connections model
 * gets its template from the page resource dictionary, and everything else goes to the base
 * selector.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telsarel.Dtm.Common.Gui;
using Telsarel.Dtm.TorteVo.Gui.Controls.ViewModels;

namespace Telsarel.Dtm.TorteVo.Gui
{

    /// <summary>
    /// Unlike the read-only selector, this one passes no mapping to the base class and has no
    /// checkbox special cases.
    /// </summary>
    public class ParameterisationPageTemplateSelector : TemplateSelector
    {
        /// <summary>
        /// Loaded once per instance.
        /// </summary>
        private readonly ResourceDictionary _resourceDictionary;

        public ParameterisationPageTemplateSelector()
        {
            // Same dictionary as the read-only selector. A bad URI or a missing assembly fails at
            // construction.
            _resourceDictionary = new ResourceDictionary { Source = new Uri("pack://application:,,,/Telsarel.Dtm.TorteVo.Gui;component/Parameterisation/ParameterisationPageDataTemplates.xaml") };
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Indexing a ResourceDictionary with an absent key returns null, so a missing template
            // here yields no template rather than an exception.
            if (item is TerminalConnectionsControlModel)
            {
                return (DataTemplate)_resourceDictionary["TerminalConnectionsGroupDataTemplate"];
            }
            return base.SelectTemplate(item, container);
        }
    }
}
