/*
 * Declares the properties of a bit array online parameter. It registers the base properties first,
 * then value and default value with a BitArray type helper, and distinct values with a
 * distinct-values type. The nested helper reports BitArray as mutable, copies values with Clone,
 * and supplies an empty array of length 0 as the default. It compares two arrays bit by bit, so
 * equality depends on content and not on identity.
 */
using System;
using System.Collections;
using System.IO;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Types.Common;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
	public class BinaryBitArrayOnlineParameterTemplate : OnlineParameterTemplateBase<BinaryBitArrayOnlineParameter>
	{
		public BinaryBitArrayOnlineParameterTemplate()
			: base(BinaryBitArrayOnlineParameter.ParameterTypeId)
		{}

		protected override void CreateProperties()
		{
			base.CreateProperties();

			// The value and default value use the bit array type, which handles copying and comparison of
			// BitArray values.
			AddProperty(PropertyIds.Value, null, StorageClass.Dynamic, new BinaryBitArrayType(), null);
			AddProperty(PropertyIds.DefaultValue, null, StorageClass.Dynamic, new BinaryBitArrayType(), null);
			AddProperty(PropertyIds.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType(), null);
		}


		internal class BinaryBitArrayType : TypeInfoBase
		{
			public override bool IsMutableType
			{
				// BitArray contents can be changed in place, so the type reports itself mutable
				// and copies go through CreateDeepCopy instead of sharing one instance.
				get { return true; }
			}

			public override object CreateDeepCopy(object value)
			{
				// Clone copies the bits into a new BitArray, so the copy and the original can be
				// changed independently afterwards.
				return ((BitArray)value).Clone();
			}

			public override void WriteValueToStream(object value, Stream outStream)
			{
				throw new NotImplementedException();
			}

			public override object ReadValueFromStream(Stream inStream)
			{
				throw new NotImplementedException();
			}

			public override object GetDefaultValue(object constraints)
			{
				return new BitArray(0);
			}

			/// <summary>
			/// Two nulls are equal, one null is not, and the same reference is equal; otherwise
			/// both must be BitArrays of equal length with every bit matching. Example: two
			/// separate arrays holding 1,0,1 compare equal, while 1,0 against 1,0,0 fails at the
			/// length check.
			/// </summary>
			public override bool AreEquals(object value1, object value2)
			{
				if (value1 == null)
				{
					return (value2 == null);
				}

				if (value1 == value2)
				{
					return true;
				}

				// Values of different runtime types are unequal before any cast is tried.
				if (value2 == null || value1.GetType() != value2.GetType())
				{
					return false;
				}

				var value1AsBitArray = value1 as BitArray;
				var value2AsBitArray = value2 as BitArray;

				// Reached when both values share a type other than BitArray, for example two
				// strings; these are reported unequal even if their contents match.
				if (value1AsBitArray == null || value2AsBitArray == null)
				{
					return false;
				}

				if (value1AsBitArray.Length != value2AsBitArray.Length)
				{
					return false;
				}

				// The lengths are equal at this point, so indexing the second array with i stays
				// in range.
				for (var i = 0; i < value1AsBitArray.Length; ++i)
				{
					if (value1AsBitArray[i] != value2AsBitArray[i])
					{
						return false;
					}
				}

				return true;
			}
		}
	}
}
