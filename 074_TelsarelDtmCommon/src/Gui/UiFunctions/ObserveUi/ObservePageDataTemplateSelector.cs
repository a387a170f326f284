/*
 * Picks a data template for each item by asking the mapping for a resource key and looking that
 * key up from the container's resources. The parameterless constructor uses the observe-page
 * mapping, so the selector can be created without arguments. An empty or null key falls back to
 * the base selector.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi
{
    public class ObservePageDataTemplateSelector : TemplateSelector
    {
        private readonly IDataTemplateMapping _dataTemplateMapping;

        public ObservePageDataTemplateSelector() : this(new ObservePageDataTemplateMapping())
        {
        }

        public ObservePageDataTemplateSelector(IDataTemplateMapping dataTemplateMapping)
        {
            _dataTemplateMapping = dataTemplateMapping;
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var element = (FrameworkElement) container;
            var resourceKey = _dataTemplateMapping.GetTemplateName(item);
            if (string.IsNullOrEmpty(resourceKey))
            {
                return base.SelectTemplate(item, container);
            }

            return FindTemplate(element, resourceKey);
        }

        private static DataTemplate FindTemplate(FrameworkElement fe, string resourceKey)
        {
            DataTemplate template;

            try
            {
                // A key that can't be found, or whose resource isn't a DataTemplate, throws here
                // and is turned into a null template.
                template = (DataTemplate) fe.FindResource(resourceKey);
            }
            catch (Exception)
            {
                template = null;
            }
            return template;
        }
    }
}
