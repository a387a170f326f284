/*
 * Produces a one-based, zero-padded row label for a DataGrid item from its position in the grid's
 * Items.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace Telsarel.Dtm.Act20pPriveLor.Gui.ParameterPairTableControl
{
    public class RowNumberConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            object item = values[0];
            var datagrid = values[1] as DataGrid;
            // values[0] is the row item and values[1] the grid. Index 0 gives "01" and index 11
            // gives "12"; a missing item gives "00".
            return (datagrid.Items.IndexOf(item) + 1).ToString().PadLeft(2, '0');
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
