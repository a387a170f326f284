/*
 * Chooses a WPF data template for an item by asking an IDataTemplateMapping for a resource key and
 * looking that key up from the container element. Without a mapping argument it uses
 * DefaultDataTemplateMapping.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telsarel.Dtm.Common.Gui
{
    /// <summary>
    /// Find a datatemplate for a given view model according to current naming strategy.
    /// </summary>
    public class TemplateSelector : DataTemplateSelector
    {
        private readonly IDataTemplateMapping _dataTemplateMapping;

        public TemplateSelector()
            : this(new DefaultDataTemplateMapping())
        {
        }

        public TemplateSelector(IDataTemplateMapping dataTemplateMapping)
        {
            _dataTemplateMapping = dataTemplateMapping;
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The cast is needed because FindResource is a FrameworkElement member; it searches
            // from this element up through the resource tree.
            var fe = (FrameworkElement) container;

            string resourceName = _dataTemplateMapping.GetTemplateName(item);
            if (string.IsNullOrEmpty(resourceName))
            {
                // A null or empty key defers to the base selector instead of searching resources.
                return base.SelectTemplate(item, container);
            }
            else
            {
                return FindTemplate(fe, resourceName);
            }
        }

        private static DataTemplate FindTemplate(FrameworkElement fe, string resourceKey)
        {
            return (DataTemplate) fe.FindResource(resourceKey);
        }
    }
}
