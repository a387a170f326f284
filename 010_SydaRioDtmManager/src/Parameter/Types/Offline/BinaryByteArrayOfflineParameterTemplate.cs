namespace SydaRio.DtmManager.Parameter.Types.Offline
{
	using System;
	using System.IO;
	using SydaRio.DtmManager.Parameter.Model.Core.Common;
	using SydaRio.DtmManager.Parameter.Model.Types.Common;
	using SydaRio.DtmManager.Parameter.Types.Core;

	/// <summary>
	/// Class for binary offline parameter templates.
	/// </summary>
	public class BinaryByteArrayOfflineParameterTemplate : OfflineParameterTemplateBase<BinaryByteArrayOfflineParameter>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BinaryByteArrayOfflineParameterTemplate" /> class.
		/// </summary>
		public BinaryByteArrayOfflineParameterTemplate() : base(BinaryByteArrayOfflineParameter.ParameterTypeId) { }

		/// <summary>
		/// Creates the properties and adds them to the property collection via method AddProperty.
		/// </summary>
		protected override void CreateProperties()
		{
			base.CreateProperties();

			// Value and default share the byte array type, so both get its element-wise equality
			// and its cloning on copy.
			this.AddProperty(PropertyIds.Value, null, StorageClass.Dynamic, new BinaryByteArrayType(), null);
			this.AddProperty(PropertyIds.DefaultValue, null, StorageClass.Dynamic, new BinaryByteArrayType(), null);
			this.AddProperty(PropertyIds.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType(), null);
		}

		/// <summary>
		/// Binary byte[] type
		/// </summary>
		internal class BinaryByteArrayType : TypeInfoBase
		{
			#region Implementation of ITypeInfo

			/// <summary>
			/// Gets a value indicating whether the type is mutable.
			/// </summary>
			/// <value>
			/// 	<c>true</c> if this instance is mutable; otherwise, <c>false</c>.
			/// </value>
			public override bool IsMutableType { get { return true; } }


			/// <summary>
			/// Creates the deep copy of a value if the type is mutable. If the type is immutable, the original object
			/// has to be returned.
			/// </summary>
			/// <param name="value">The value to copy.</param>
			/// <returns>
			/// The copied value
			/// </returns>
			public override object CreateDeepCopy(object value)
			{
				// Clone gives a new array with the same bytes, so changing the copy leaves the
				// original unchanged; a value that is not a byte array throws
				// InvalidCastException.
				return ((byte[]) value).Clone();
			}

			/// <summary>
			/// Serializes the specified value.
			/// </summary>
			/// <param name="value">The value.</param>
			/// <param name="outStream">The out stream.</param>
			/// <exception cref="NotImplementedException"></exception>
			public override void WriteValueToStream(object value, Stream outStream)
			{
				throw new NotImplementedException();
			}

			/// <summary>
			/// Deserializes a value from the stream.
			/// </summary>
			/// <param name="inStream">The input stream.</param>
			/// <returns>
			/// The deserialized value
			/// </returns>
			/// <exception cref="NotImplementedException"></exception>
			public override object ReadValueFromStream(Stream inStream)
			{
				throw new NotImplementedException();
			}

			/// <summary>
			/// Gets the default value of the type.
			/// </summary>
			/// <param name="constraints">The constraints.</param>
			/// <returns>
			/// The default value
			/// </returns>
			public override object GetDefaultValue(object constraints)
			{
				// Each call returns a new empty array, so callers never share one default
				// instance.
				return new byte[0];
			}

			/// <summary>
			/// Determines whether the specified parameterValues are equals.
			/// </summary>
			/// <param name="value1">The first parameter value.</param>
			/// <param name="value2">The second parameter value.</param>
			/// <returns>
			/// 	<c>true</c> if the specified parameterValues are equals; otherwise, <c>false</c>.
			/// </returns>
			public override bool AreEquals(object value1, object value2)
			{
				// Two nulls count as equal; a null against anything else does not.
				if (value1 == null) { return value2 == null; }
				if (ReferenceEquals(value1, value2)) { return true; }
				// Values of different runtime types are never equal, even if both hold the same
				// data.
				if (value2 == null || value1.GetType() != value2.GetType()) { return false; }
				var byteArray1 = value1 as byte[];
				var byteArray2 = value2 as byte[];
				if (byteArray1 == null || byteArray2 == null) { return false; }
				// Arrays of different length are unequal; two empty arrays are equal.
				if (byteArray1.Length != byteArray2.Length) { return false; }
				for (int i = 0; i < byteArray1.Length; i++)
				{
					// Compares byte by byte and stops at the first difference, e.g. {1,2,3} and
					// {1,2,4} differ at index 2.
					if (byteArray1[i] != byteArray2[i]) { return false; }
				}
				return true;
			}

			#endregion
		}
	}

}
