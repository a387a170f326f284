using System;
using System.IO;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Types;
using SydaRio.DtmManager.Parameter.Model.Types.Common;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
	/// <summary>
	/// Represents a template for a TimeSpan Offline parameter.
	/// </summary>
	public class TimeSpanOfflineParameterTemplate : OfflineParameterTemplateBase<TimeSpanOfflineParameter>
	{
		/// <summary>
		/// The type used for a TimeSpanOfflineParameter.
		/// </summary>
		internal class TimeSpanType : TypeInfoBase
		{
			/// <summary>
			/// Validates the given value.
			/// </summary>
			/// <param name="value"></param>
			/// <param name="constraints"></param>
			public override void Validate(object value, object constraints)
			{
				// A null value fails the "is TimeSpan" test and throws, even though the message
				// says null is allowed.
				if (!(value is TimeSpan))
				{
					throw new ArgumentException("value must be null or a TimeSpan.");
				}
			}

			/// <summary>
			/// Retrieves whether the type is mutable or not.
			/// </summary>
			public override bool IsMutableType
			{
				// Reported as mutable, so the framework may call CreateDeepCopy, although a
				// TimeSpan value is immutable.
				get { return true; }
			}

			/// <summary>
			/// Creates a copy of the given TimeSpan.
			/// </summary>
			/// <param name="value">The TimeSpan to copy.</param>
			/// <returns>A copy of the given TimeSpan.</returns>
			public override object CreateDeepCopy(object value)
			{
				// Rebuilding the value from its ticks gives an equal TimeSpan.
				return new TimeSpan(((TimeSpan)value).Ticks);
			}

			/// <summary>
			/// Persisting a TimeSpan value to a stream is not supported.
			/// </summary>
			/// <param name="value">The TimeSpan to be persisted.</param>
			/// <param name="outStream">The Out-Stream to persist the value to.</param>
			public override void WriteValueToStream(object value, Stream outStream)
			{
				// Stream persistence through this type is not available; TimeSpanOfflineParameter
				// writes ticks itself in WriteData.
				throw new NotSupportedException();
			}

			/// <summary>
			/// Reading a TimeSpan from a stream is not supported.
			/// </summary>
			/// <param name="inStream">The In-Stream to read the TimeSpan from.</param>
			/// <returns></returns>
			public override object ReadValueFromStream(Stream inStream)
			{
				throw new NotSupportedException();
			}

			/// <summary>
			/// Creates the default value of TimeSpan.
			/// </summary>
			/// <param name="constraints"></param>
			/// <returns>A zero TimeSpan.</returns>
			public override object GetDefaultValue(object constraints)
			{
				// The default is TimeSpan.Zero, with 0 ticks.
				return new TimeSpan();
			}
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="TimeSpanOfflineParameterTemplate"/> class.
		/// </summary>
		public TimeSpanOfflineParameterTemplate()
			: base(TimeSpanOfflineParameter.ParameterTypeId)
		{
		}

		/// <summary>
		/// Sets the following properties: Value, DefaultValue, DistinctValues, MaximumValue, MinimumValue.
		/// </summary>
		protected override void CreateProperties()
		{
			base.CreateProperties();

			// TimeSpanType is used for the value and both bounds, so each must hold a TimeSpan.
			AddProperty(PropertyIds.Value, null, StorageClass.Dynamic, new TimeSpanType(), null);
			AddProperty(PropertyIds.DefaultValue, null, StorageClass.Dynamic, new TimeSpanType(), null);
			AddProperty(PropertyIds.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType(), null);
			AddProperty(PropertyIds.MaximumValue, null, StorageClass.Dynamic, new TimeSpanType(), null);
			AddProperty(PropertyIds.MinimumValue, null, StorageClass.Dynamic, new TimeSpanType(), null);
		}
	}
}
