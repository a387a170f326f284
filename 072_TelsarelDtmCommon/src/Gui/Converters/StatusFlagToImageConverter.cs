using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Cynorix.Dtm;

namespace Telsarel.Dtm.Common.Gui.Converters
{
	/// <summary>
	///    Converts a <see cref="StatusFlag"/> to a bitmap image
	/// </summary>
	[ValueConversion(typeof(StatusFlag?), typeof(ImageSource))]
	public class StatusFlagToImageConverter : IValueConverter
	{
		#region Static fields

		/// <summary>
		///    Names of all available icons (must be located in the icon path)
		/// </summary>
		private static readonly IDictionary<StatusFlag, string> IconNames = new Dictionary<StatusFlag, string>
		{
			{StatusFlag.Ok, "device ok.ico"},
			{StatusFlag.Maintenance, "device maintenance required.ico"},
			{StatusFlag.OutOfSpecification, "device off specification.ico"},
			{StatusFlag.FunctionCheck, "device under test.ico"},
			{StatusFlag.Failure, "device failure.ico"}
		};

		/// <summary>
		///    Icon to use when the diagnosis is deactivated
		/// </summary>
		private const string DiagnosisDeactivatedIconName = "device diagnosis passiv.ico";

		#endregion

		#region Membes

		#region IValueConverter interface

		/// <summary>
		///    Converts the value
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The cast accepts null, and a boxed StatusFlag unboxes to StatusFlag?, but any other
			// type (such as DependencyProperty.UnsetValue) throws InvalidCastException.
			var potentialDeviceState = (StatusFlag?)value;
			// Null means diagnosis is deactivated and gets its own icon; a flag missing from
			// IconNames throws KeyNotFoundException.
			var iconName = !potentialDeviceState.HasValue
			                  ? DiagnosisDeactivatedIconName
			                  : IconNames[potentialDeviceState.Value];

			// The pack URI resolves only if the file name from IconNames exists as a resource in
			// the icon folder of this assembly; a new BitmapImage is created on each conversion.
			return new BitmapImage(
				new Uri("pack://application:,,,/Telsarel.Dtm.Common.CcStation;component/Resources/Images/FdtIcons/" + iconName));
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
