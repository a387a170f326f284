/*
 * Picks a background brush for a nullable device status. Each of the five status values has its
 * own solid colour. A null status gets the separate DiagnosesDeactivatedBrush.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Cynorix.Dtm;

namespace Telsarel.Dtm.Common.Gui.Converters
{
    [ValueConversion(
        sourceType: typeof(StatusFlag?),
        targetType: typeof(Brush))]
    public class StatusFlagToBgBrushConverter : IValueConverter
    {
        /// <summary>
        /// The brushes are static, so one instance per status is shared by every converter instance
        /// and every bound element. A non-null status missing from this table throws
        /// KeyNotFoundException.
        /// </summary>
        private static readonly IDictionary<StatusFlag, Brush> Brushes =
            new Dictionary<StatusFlag, Brush>
                {
                    { StatusFlag.Ok, new SolidColorBrush(Color.FromRgb(204, 255, 204)) },
                    { StatusFlag.Maintenance, new SolidColorBrush(Color.FromRgb(204, 229, 255)) },
                    { StatusFlag.OutOfSpecification, new SolidColorBrush(Color.FromRgb(255, 255, 204)) },
                    { StatusFlag.FunctionCheck, new SolidColorBrush(Color.FromRgb(255, 229, 204)) },
                    { StatusFlag.Failure, new SolidColorBrush(Color.FromRgb(255, 204, 204))},
                };

        private static readonly Brush DiagnosesDeactivatedBrush = new SolidColorBrush(Color.FromRgb(229, 229, 229));

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast to StatusFlag? accepts both a boxed StatusFlag and null. A value of any
            // other type throws InvalidCastException.
            var status = (StatusFlag?)value;
            return status.HasValue ? Brushes[status.Value] : DiagnosesDeactivatedBrush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
