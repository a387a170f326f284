using System;
using System.IO;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Types.Common;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
	/// <summary>
	/// Represents a template of parameter type which contains byte array.
	/// </summary>
	public class BinaryByteArrayOnlineParameterTemplate : OnlineParameterTemplateBase<BinaryByteArrayOnlineParameter>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BinaryByteArrayOnlineParameterTemplate"/> class.
		/// </summary>
		public BinaryByteArrayOnlineParameterTemplate()
			: base(BinaryByteArrayOnlineParameter.ParameterTypeId)
		{
		}

		/// <summary>
		/// Creates the properties.
		/// </summary>
		protected override void CreateProperties()
		{
			base.CreateProperties();

			// Value and DefaultValue share BinaryByteArrayType and so follow the same copy,
			// default and equality rules.
			this.AddProperty<Byte[], BinaryByteArrayType>((Int32)BinaryByteArrayOnlineParameter.PropertyIds.Value, null, StorageClass.Dynamic, new BinaryByteArrayType(), null);
			this.AddProperty<Byte[], BinaryByteArrayType>((Int32)BinaryByteArrayOnlineParameter.PropertyIds.DefaultValue, null, StorageClass.Dynamic, new BinaryByteArrayType(), null);

			this.AddProperty<DistinctValuesType>((Int32)BinaryByteArrayOnlineParameter.PropertyIds.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType(), null);
		}

		#region Internal usage only

		/// <summary>
		/// Class that represents a type that contains a byte array value.
		/// </summary>
		internal class BinaryByteArrayType : TypeInfoBase
		{
			/// <summary>
			/// Gets a value indicating whether this instance is mutable type.
			/// </summary>
			/// <value><c>true</c> if this instance is mutable type; otherwise, <c>false</c>.</value>
			public override Boolean IsMutableType
			{
				// A byte array can be changed in place, so it is mutable and needs CreateDeepCopy.
				get { return true; }
			}

			/// <summary>
			/// Creates the deep copy.
			/// </summary>
			/// <param name="value">The value.</param>
			/// <returns>Deep copy of the specified value.</returns>
			public override Object CreateDeepCopy(Object value)
			{
				Byte[] byteArrayValue = (Byte[])value;
				// Clone yields a new array with the same bytes, so later writes to either array
				// are not seen in the other. A non-array throws InvalidCastException; null throws
				// at Clone.
				return byteArrayValue.Clone();
			}

			/// <summary>
			/// Writing the value to a stream is not supported for this type.
			/// </summary>
			/// <param name="value">The value that needs to be written to the stream.</param>
			/// <param name="outStream">The stream.</param>
			public override void WriteValueToStream(Object value, Stream outStream)
			{
				// Both stream methods throw, so this type cannot be written to or read from a
				// stream.
				throw new NotSupportedException();
			}

			/// <summary>
			/// Reading the value from a stream is not supported for this type.
			/// </summary>
			/// <param name="inStream">The in stream.</param>
			/// <returns>The object which was read from the stream.</returns>
			public override Object ReadValueFromStream(Stream inStream)
			{
				throw new NotSupportedException();
			}

			/// <summary>
			/// Gets the default value.
			/// </summary>
			/// <param name="constraints">The constraints.</param>
			/// <returns>Default value.</returns>
			public override Object GetDefaultValue(Object constraints)
			{
				// The default is an empty array, never null.
				return new Byte[] { };
			}

			/// <summary>
			/// Determines whether the specified values are equals.
			/// </summary>
			/// <param name="value1">The first value.</param>
			/// <param name="value2">The second value.</param>
			/// <returns>The result of comparison.</returns>
			public override Boolean AreEquals(Object value1, Object value2)
			{
				// Two nulls are equal; null and non-null are not.
				if (value1 == null)
				{
					return value2 == null;
				}

				if (value1 == value2)
				{
					return true;
				}

				// The runtime types must match exactly before contents are compared.
				if (value2 == null || value1.GetType() != value2.GetType())
				{
					return false;
				}

				Byte[] localValue1 = value1 as Byte[];
				Byte[] localValue2 = value2 as Byte[];

				if (localValue1 == null || localValue2 == null)
				{
					return false;
				}

				// Different lengths are never equal, e.g. {1, 2} and {1, 2, 0}.
				if (localValue1.Length != localValue2.Length)
				{
					return false;
				}

				// Arrays compare by reference on their own, so the bytes are compared one by one.
				for (Int32 i = 0; i < localValue1.Length; i++)
				{
					if (localValue1[i] != localValue2[i])
					{
						return false;
					}
				}

				return true;
			}
		}

		#endregion
	}
}
