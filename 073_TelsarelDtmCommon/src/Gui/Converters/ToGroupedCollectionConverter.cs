namespace Telsarel.Dtm.Common.Gui.Converters
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Data;

    /// <summary>
    /// Converts a collection to a grouped collection.
    /// </summary>
    [ValueConversion(typeof(IEnumerable), typeof(ICollectionView))]
    public class ToGroupedCollectionConverter : IValueConverter
    {
        /// <summary>
        /// The enum converter.
        /// </summary>
        private readonly EnumTagToGroupLabelConverter _enumTagToGroupLabelConverter;

        /// <summary>
        /// Initializes a new instance of the <see cref="ToGroupedCollectionConverter"/> class.
        /// </summary>
        public ToGroupedCollectionConverter()
        {
            _enumTagToGroupLabelConverter = new EnumTagToGroupLabelConverter();
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The default view is shared by every binding to the same collection, so the grouping
            // applies to all of them.
            var view = CollectionViewSource.GetDefaultView(value);
            // The group description is added only when the view is not already grouped by tag, so
            // converting the same collection again does not stack duplicate groupings.
            if (!view.GroupDescriptions.OfType<PropertyGroupDescription>().Any(g => g.PropertyName == "Tag"))
            {
                view.GroupDescriptions.Add(new PropertyGroupDescription("Tag", _enumTagToGroupLabelConverter, StringComparison.Ordinal));
            }
            return view;
        }

        /// <summary>
        /// This method is not implemented for this converter.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
