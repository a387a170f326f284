/*
 * Declares the stored property slots of the bit-array offline parameter: value, default value and
 * distinct values, all with dynamic storage. It also supplies a nested type description that tells
 * the framework how BitArray values are copied, defaulted and compared. Stream reading and writing
 * of that type throw NotSupportedException.
 */
using System;
using System.Collections;
using System.IO;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Model.Types.Common;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
    public class BinaryBitArrayOfflineParameterTemplate : OfflineParameterTemplateBase<BinaryBitArrayOfflineParameter>
    {
        public BinaryBitArrayOfflineParameterTemplate()
            : base(BinaryBitArrayOfflineParameter.ParameterTypeId)
        {
        }
        #region protected override void CreateProperties()

        /// <summary>
        /// Base slots are created before the type-specific ones are added.
        /// </summary>
        protected override void CreateProperties()
        {
            // Set base type info
            base.CreateProperties();

            AddProperty(
                OfflineParameterProperties.Value, null, StorageClass.Dynamic, new BinaryBitArrayType(), null
                );

            AddProperty(
                OfflineParameterProperties.DefaultValue, null, StorageClass.Dynamic, new BinaryBitArrayType(), null
                );

            AddProperty(
                OfflineParameterProperties.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType(), null
                );
        }
        #endregion

        #region internal class BinaryBitArrayType : TypeInfoBase

        /// <summary>
        /// Gives the value and default-value slots their copy, default and equality rules for
        /// BitArray.
        /// </summary>
        internal class BinaryBitArrayType : TypeInfoBase
        {
            #region public override bool IsMutableType

            /// <summary>
            /// Reports BitArray as a type that can be changed in place, which is why CreateDeepCopy
            /// clones it.
            /// </summary>
            public override bool IsMutableType
            {
                get { return true; }
            }
            #endregion

            public override object CreateDeepCopy(object value)
            {
                // Clone yields a separate BitArray with the same bits, so flipping a bit in the
                // copy leaves the original unchanged.
                return (((BitArray)value).Clone());
            }

            public override void WriteValueToStream(object value, Stream outStream)
            {
                throw new NotSupportedException();
            }

            public override object ReadValueFromStream(Stream inStream)
            {
                throw new NotSupportedException();
            }

            public override object GetDefaultValue(object constraints)
            {
                // The default is an empty array with zero bits.
                return (new BitArray(0));
            }

            /// <summary>
            /// Checks are ordered so that nulls and identical references are settled before any
            /// cast. Two nulls are equal, the same instance is equal, and one null is not equal.
            /// Arrays of different lengths, such as 3 and 4 bits, return false without the loop.
            /// Otherwise bits are compared one by one, so [1,0,1] and [1,1,1] differ at index 1.
            /// </summary>
            public override bool AreEquals(object value1, object value2)
            {
                if (value1 == null)
                {
                    return (value2 == null);
                }
                if (ReferenceEquals(value1, value2))
                {
                    return (true);
                }
                if (value2 == null)
                {
                    return (false);
                }
                if (value1.GetType() != value2.GetType())
                {
                    return (false);
                }

                var bitArray1 = value1 as BitArray;
                var bitArray2 = value2 as BitArray;
                // Reached only when both values share a type that is not BitArray; such values are
                // never treated as equal.
                if (bitArray1 == null || bitArray2 == null)
                {
                    return (false);
                }
                if (bitArray1.Length != bitArray2.Length)
                {
                    return (false);
                }
                for (var i = 0; i < bitArray1.Length; i++)
                {
                    if (bitArray1[i] != bitArray2[i])
                    {
                        return (false);
                    }
                }
                return (true);
            }
        }
        #endregion
    }
}
