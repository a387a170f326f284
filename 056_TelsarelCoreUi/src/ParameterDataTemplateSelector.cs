/*
 * Picks a WPF DataTemplate for a parameter entry based on its data item. Null items, items flagged
 * read-only and data types without a case get ReadOnlyTemplate; the others get a template chosen
 * by data type. The six templates are public properties set by whoever creates the selector, and
 * one left unset makes the selector return null.
 */
using System.Windows;
using System.Windows.Controls;
using Telsarel.Core.DataAccess;
using Telsarel.Core.Ui;
using Telsarel.Core.Shared;

namespace Telsarel.Core.Ui
{
    public class ParameterDataTemplateSelector : DataTemplateSelector
    {        
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // This is a direct cast, so an item of another type throws InvalidCastException, while
            // null passes through to the read-only branch.
            var coreDataProperty = (CoreDataProperty)item;
            if (coreDataProperty == null || coreDataProperty.DataItem.DisplayAsReadOnly)
            {
                return ReadOnlyTemplate;
            }
            else
            {
                switch (coreDataProperty.DataItem.DatatypeInfo)
                {
                    case DataTypeInfo.OctetStringType:
                        return TextTemplate;
                    case DataTypeInfo.UnsignedIntegerType:
                        return NumberTemplate;                        
                    case DataTypeInfo.EnumeratorType:
                        var numEntries = coreDataProperty.EnumInfo.CoreEnumEntries.Count;
                        // An enumerator with exactly two entries gets ChoiceTemplate; any other
                        // entry count gets EnumeratorTemplate.
                        return (numEntries == 2) ? ChoiceTemplate : EnumeratorTemplate;
                    case DataTypeInfo.Bitmap:
                        return BitmapTemplate;
                    default:
                        return ReadOnlyTemplate;
                }
            }

        }

        public DataTemplate TextTemplate { get; set; }

        public DataTemplate NumberTemplate { get; set; }

        public DataTemplate EnumeratorTemplate { get; set; }

        public DataTemplate ReadOnlyTemplate { get; set; }
        public DataTemplate BitmapTemplate { get; set; }

        public DataTemplate ChoiceTemplate { get; set; }
    }
}
