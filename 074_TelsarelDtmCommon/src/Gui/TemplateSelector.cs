/*
 * A WPF template selector that asks an IDataTemplateMapping for a resource key and looks that key
 * up from the container element. A null or empty key hands the choice to the base
 * DataTemplateSelector.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telsarel.Dtm.Common.Gui
{
    public class TemplateSelector : DataTemplateSelector
    {
        // This is the mapping for data templates.
        private readonly IDataTemplateMapping _dataTemplateMapping;

        #region TemplateSelector() constructor

        /// <summary>
        /// Falls back to DefaultDataTemplateMapping when no mapping is passed in.
        /// </summary>
        public TemplateSelector()
            : this(new DefaultDataTemplateMapping())
        {
        }
        #endregion

        #region TemplateSelector(IDataTemplateMapping dataTemplateMapping) constructor

        public TemplateSelector(IDataTemplateMapping dataTemplateMapping)
        {
            _dataTemplateMapping = dataTemplateMapping;
        }
        #endregion
        #region SelectTemplate(object, DependencyObject) method

        /// <summary>
        /// This method is called to determine the DataTemplate for a ViewModel.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The container must be a FrameworkElement; otherwise this cast throws before the
            // mapping is consulted.
            var fe = (FrameworkElement) container;
            string templateName = _dataTemplateMapping.GetTemplateName(item);
            
            return string.IsNullOrEmpty(templateName) ? 
                base.SelectTemplate(item, container) : 
                FindTemplate(fe, templateName);
        }
        #endregion
        #region FindTemplate(FrameworkElement, string) method

        private static DataTemplate FindTemplate(FrameworkElement fe, string resourceKey)
        {
            // FindResource searches the element, its ancestors and the application resources, and
            // throws if the key is found in none of them.
            return (DataTemplate) fe.FindResource(resourceKey);
        }
        #endregion
    }
}
