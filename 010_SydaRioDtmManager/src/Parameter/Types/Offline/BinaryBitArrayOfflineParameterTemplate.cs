namespace SydaRio.DtmManager.Parameter.Types.Offline
{
	using System;
	using System.Collections;
	using System.IO;
	using SydaRio.DtmManager.Parameter.Model.Core.Common;
	using SydaRio.DtmManager.Parameter.Model.Types.Common;
	using SydaRio.DtmManager.Parameter.Types.Core;

	/// <summary>
	/// Defines the <see cref="BinaryBitArrayOfflineParameterTemplate" />
	/// </summary>
	public class BinaryBitArrayOfflineParameterTemplate : OfflineParameterTemplateBase<BinaryBitArrayOfflineParameter>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BinaryBitArrayOfflineParameterTemplate"/> class.
		/// </summary>
		public BinaryBitArrayOfflineParameterTemplate() : 
				base(BinaryBitArrayOfflineParameter.ParameterTypeId)
		{
		}

		/// <summary>
		/// Method CreateProperties
		/// </summary>
		protected override void CreateProperties()
		{
			base.CreateProperties();
			// Value and DefaultValue use the nested type below so BitArray instances are compared
			// by content and copied deeply instead of shared.
			AddProperty((ushort)ValuePropertyId.Value, null, StorageClass.Dynamic, new BinaryBitArrayType(), null);
			AddProperty((ushort)ValuePropertyId.DefaultValue, null, StorageClass.Dynamic, new BinaryBitArrayType(), null);
			AddProperty((ushort)ValuePropertyId.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType(), null);
		}

		/// <summary>
		/// Defines the <see cref="BinaryBitArrayType" />
		/// </summary>
		internal class BinaryBitArrayType : TypeInfoBase
		{
			/// <summary>
			/// Gets a value indicating whether IsMutableType
			/// </summary>
			public override bool IsMutableType
			{
				// BitArray can be changed in place, so the framework must copy it rather than
				// store the caller's reference.
				get
				{
					return true;
				}
			}

			/// <summary>
			/// Method CreateDeepCopy
			/// </summary>
			/// <param name="value">The value<see cref="object"/></param>
			/// <returns>The <see cref="object"/></returns>
			public override object CreateDeepCopy(object value)
			{
				// Clone gives an independent BitArray; without it, editing a copy would change the
				// stored value too.
				return ((BitArray)value).Clone();
			}

			public override void WriteValueToStream(object value, Stream outStream)
			{
				throw new NotSupportedException();
			}

			public override object ReadValueFromStream(Stream inStream)
			{
				throw new NotSupportedException();
			}

			/// <summary>
			/// Method GetDefaultValue
			/// </summary>
			/// <param name="constraints">The constraints<see cref="object"/></param>
			/// <returns>The <see cref="object"/></returns>
			public override object GetDefaultValue(object constraints)
			{
				// The default is an empty array of length 0, never null.
				return new BitArray(0);
			}

			/// <summary>
			/// Method AreEquals
			/// </summary>
			/// <param name="value1">The value1<see cref="object"/></param>
			/// <param name="value2">The value2<see cref="object"/></param>
			/// <returns>The <see cref="bool"/></returns>
			public override bool AreEquals(object value1, object value2)
			{
				if (value1 == null)
				{
					// Two nulls count as equal; null against any value does not.
					return (value2 == null);
				}
				if (value1 == value2)
				{
					return true;
				}
				if (value2 == null || value1.GetType() != value2.GetType())
				{
					return false;
				}

				BitArray baValue1 = value1 as BitArray;
				BitArray baValue2 = value2 as BitArray;
						
				if (baValue1 == null || baValue2 == null)
				{
					return false;
				}
				// Arrays of different length differ even if the shorter one is a prefix of the
				// longer.
				if (baValue1.Length != baValue2.Length)
				{
					return false;
				}

				// Bits are compared one by one because BitArray does not compare by content
				// itself.
				for (int i = 0; i < baValue1.Length; ++i)
				{
					if (baValue1[i] != baValue2[i])
					{
						return false;
					}
				}	
						
				return true;
			}
		}
	}
}
