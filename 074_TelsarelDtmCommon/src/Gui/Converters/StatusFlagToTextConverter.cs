/*
 * Gives the localized label for a nullable status. A null status shows the diagnosis-deactivated
 * label. It covers the same five status values plus null as the brush and image status converters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using Cynorix.Dtm;
using Telsarel.Dtm.Common.Resources;

namespace Telsarel.Dtm.Common.Gui.Converters
{
    [ValueConversion(
        sourceType: typeof(StatusFlag?),
        targetType: typeof(string))]
    public class StatusFlagToTextConverter : IValueConverter
    {
        /// <summary>
        /// The resource properties are read once, during static initialization. The stored strings
        /// are then reused for every later call.
        /// </summary>
        private static readonly IDictionary<StatusFlag, string> Labels =
            new Dictionary<StatusFlag, string>
                {
                    { StatusFlag.Ok, StyleGuideTextResources.NE107Status_Ok },
                    { StatusFlag.Maintenance, StyleGuideTextResources.NE107Status_MaintenanceRequired },
                    { StatusFlag.OutOfSpecification, StyleGuideTextResources.NE107Status_OutOfSpecification },
                    { StatusFlag.FunctionCheck, StyleGuideTextResources.NE107Status_FunctionCheck },
                    { StatusFlag.Failure, StyleGuideTextResources.NE107Status_Failure },
                };
        private static readonly string DiagnosesDeactivatedLabel = StyleGuideTextResources.NE107Status_DiagnosisDeactivated;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var status = (StatusFlag?)value;
            // A non-null status that is missing from Labels throws KeyNotFoundException.
            return status.HasValue ? Labels[status.Value] : DiagnosesDeactivatedLabel;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
