using System;
using System.Windows;
using System.Windows.Controls;

namespace Telsarel.Dtm.Common.Gui
{
    /// <summary>
    /// Defines a <see cref="DataTemplateSelector"/> specific for help pane view model items.
    /// </summary>
    public class HelpPaneTemplateSelector : DataTemplateSelector
    {
        #region Fields

        /// <summary>
        /// Maps an item to a resource key for a view kind; this selector always asks for "Help".
        /// </summary>
        private readonly IDataTemplateMapping _dataTemplateMapping;
        private readonly ResourceDictionary _resourceDictionary;

        #endregion Fields

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="HelpPaneTemplateSelector"/> class.
        /// </summary>
        public HelpPaneTemplateSelector()
            : this(new HelpPaneDataTemplateMapping())
        {
            // The chained constructor runs first, so the mapping is set before this body. The
            // mapping-only constructor leaves this dictionary null.
            _resourceDictionary = new ResourceDictionary {
                Source = new Uri("pack://application:,,,/Telsarel.Dtm.Common;component/Resources/HelpPaneDataTemplates.xaml")
            };
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HelpPaneTemplateSelector"/> class
        /// with a specific <see cref="IDataTemplateMapping"/>.
        /// </summary>
        /// <param name="dataTemplateMapping">The <see cref="IDataTemplateMapping"/> used to map properties and data templates.</param>
        public HelpPaneTemplateSelector(IDataTemplateMapping dataTemplateMapping)
        {
            _dataTemplateMapping = dataTemplateMapping;
        }

        #endregion Construction

        #region Member functions

        /// <summary>
        /// When overridden in a derived class, returns a <see cref="T:System.Windows.DataTemplate"/> based on custom logic.
        /// </summary>
        /// <param name="item">The data object for which to select the template.</param>
        /// <param name="container">The data-bound object.</param>
        /// <returns>
        /// Returns a <see cref="T:System.Windows.DataTemplate"/> or null. The default value is null.
        /// </returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Throws InvalidCastException if the container is not a FrameworkElement.
            var fe = (FrameworkElement)container;

            var name = _dataTemplateMapping.GetTemplateName(item);

            // With no mapped name, this falls back to the base selector, which returns null.
            if (string.IsNullOrEmpty(name)) {
                return base.SelectTemplate(item, container);
            }

            // Keys not found in the element tree or application resources are looked up in the
            // dictionary loaded by the default constructor, when there is one.
            if (_resourceDictionary != null && fe.TryFindResource(name) == null && _resourceDictionary.Contains(name)) {
                return (DataTemplate)_resourceDictionary[name];
            }

            return FindTemplate(fe, name);
        }

        private static DataTemplate FindTemplate(FrameworkElement fe, string resourceKey)
        {
            // FindResource searches up the element tree, then application resources. It throws if
            // the key is missing, and the cast throws if the resource is not a DataTemplate.
            return (DataTemplate)fe.FindResource(resourceKey);
        }

        #endregion Member functions
    }
}
