/*
 * WPF template selector that asks an IDataTemplateMapping for a resource key and looks that key up
 * from the container. The parameterless constructor uses DefaultDataTemplateMapping, so
 * device-specific mappings must be passed in.
 */
using System.Windows;
using Telsarel.Dtm.Common.Gui;

namespace Telsarel.Dtm.Act20pPriveLor.Gui.Parameterization
{
    public class ParameterisationPageTemplateSelector : TemplateSelector
    {
        private readonly IDataTemplateMapping _dataTemplateMapping;

        public ParameterisationPageTemplateSelector()
            : this(new DefaultDataTemplateMapping())
        {
        }

        public ParameterisationPageTemplateSelector(IDataTemplateMapping dataTemplateMapping)
        {
            _dataTemplateMapping = dataTemplateMapping;
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement feContainer = (FrameworkElement)container;
            var resourceKey = _dataTemplateMapping.GetTemplateName(item);
            // Only a null or empty key falls back to the base selector; a key that matches no
            // resource yields null from FindTemplate instead.
            if (string.IsNullOrEmpty(resourceKey))
                return base.SelectTemplate(item, container);

            return FindTemplate(feContainer, resourceKey);
        }

        private static DataTemplate FindTemplate(FrameworkElement fe, object resourceKey)
        {
            try
            {
                // FindResource searches the element tree and application resources and throws when
                // the key is missing. The catch turns that, and a resource that is not a
                // DataTemplate, into null.
                return (DataTemplate)(fe.FindResource(resourceKey));
            }
            catch
            {
                return null;
            }
        }
    }
}
