using System;
using System.Globalization;
using System.Windows.Data;
using SydaRio.DtmManager.Parameter.Types.Core;
using Telsarel.Dtm.Common.Resources;

namespace Telsarel.Dtm.Common.Gui.Converters
{
	/// <summary>
	///    Converts a parameter state to a localized string
	/// </summary>
	[ValueConversion(typeof(ParameterState), typeof(string))]
	public class StateToTooltipConverter : IValueConverter
	{
		#region Membes

		#region IValueConverter one way conversions

		/// <summary>
		///    Converts a parameter state to a string which will be displayed at the front end.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// A null, a boxed value of another type or an unbound value yields no tooltip rather
			// than an exception, so a binding to a missing property shows nothing.
			if (!(value is ParameterState))
			{
				return null;
			}

			var parameterState = (ParameterState)value;
			switch (parameterState)
			{
				// None is the normal resting state, so no tooltip is shown at all.
				case ParameterState.None:
					return null;

				case ParameterState.CyclicRefresh:
					return StyleGuideTextResources.ParameterState_CyclicRefresh_Tooltip;

				case ParameterState.InsecureValue:
					return StyleGuideTextResources.ParameterState_InsecureValue_Tooltip;

				case ParameterState.Modified:
					return StyleGuideTextResources.ParameterState_Modified_Tooltip;

				case ParameterState.InvalidModified:
					return StyleGuideTextResources.ParameterState_InvalidModified_Tooltip;

				// A ParameterState member added later without a case here throws at binding time
				// instead of silently showing no tooltip.
				default:
					throw new ArgumentOutOfRangeException();
			}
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
