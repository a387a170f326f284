using System.Diagnostics.CodeAnalysis;

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
	/// <summary>
	/// Represents an OfflineParameter with untyped values.
	/// </summary>
	public abstract class OfflineValueParameter : OfflineParameter
	{
		/// <summary>
		/// Returns the current value.
		/// </summary>
		/// <returns>The current value.</returns>
		public abstract object GetValue();

		/// <summary>
		/// Sets the current value.
		/// </summary>
		/// <param name="value">The new value.</param>
		public abstract void SetValue(object value);

		/// <summary>
		/// Applies the default value.
		/// </summary>
		public abstract void ApplyDefaultValue();

		/// <summary>
		/// Sets the valid state and error info.
		/// </summary>
		/// <param name="errorInfo">The error info.</param>
		protected void SetInvalid(string errorInfo)
		{
			// IsValid is set before ValidationError, so anything watching the error sees the
			// invalid state already in place.
			IsValid = false;
			ValidationError = errorInfo;
		}

		/// <summary>
		/// Sets the valid state and error info.
		/// </summary>
		protected void SetValid()
		{
			IsValid = true;
			// A valid state stores an empty string, not null, so a reload sees a present but empty
			// error.
			ValidationError = string.Empty;
		}
	}
}
