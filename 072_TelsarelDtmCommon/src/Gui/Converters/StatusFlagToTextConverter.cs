using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using Cynorix.Dtm;
using Telsarel.Dtm.Common.Resources;

namespace Telsarel.Dtm.Common.Gui.Converters
{
	/// <summary>
	///    Converts a <see cref="StatusFlag"/> to a localized text
	/// </summary>
	[ValueConversion(typeof(StatusFlag?), typeof(string))]
	public class StatusFlagToTextConverter : IValueConverter
	{
		#region Static fields

		/// <summary>
		///    Labels of all available status flags
		/// </summary>
		private static readonly IDictionary<StatusFlag, string> Labels = new Dictionary<StatusFlag, string>
		{
			{StatusFlag.Ok, StyleGuideTextResources.NE107Status_Ok},
			{StatusFlag.Maintenance, StyleGuideTextResources.NE107Status_MaintenanceRequired},
			{StatusFlag.OutOfSpecification, StyleGuideTextResources.NE107Status_OutOfSpecification},
			{StatusFlag.FunctionCheck, StyleGuideTextResources.NE107Status_FunctionCheck},
			{StatusFlag.Failure, StyleGuideTextResources.NE107Status_Failure}
		};

		/// <summary>
		///    Label to use when the diagnosis is deactivated
		/// </summary>
		private static readonly string DiagnosesDeactivatedLabel = StyleGuideTextResources.NE107Status_DiagnosisDeactivated;

		#endregion

		#region Membes

		#region IValueConverter interface

		/// <summary>
		/// Converts a <see cref="StatusFlag"/> to a string which will be displayed at the front end.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Same cast rule as the image converter: null is allowed, a non-StatusFlag value
			// throws InvalidCastException.
			var potentialDeviceState = (StatusFlag?)value;
			// Null maps to the diagnosis-deactivated label; a flag without an entry in Labels
			// throws KeyNotFoundException. Labels are read once at type initialization, so a later
			// UI culture change is not reflected.
			return !potentialDeviceState.HasValue ? DiagnosesDeactivatedLabel : Labels[potentialDeviceState.Value];
		}

		/// <summary>
		///    Not needed
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}

		#endregion

		#endregion
	}
}
