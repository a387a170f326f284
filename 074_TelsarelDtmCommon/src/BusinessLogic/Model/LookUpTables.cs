/*
 * Holds a static, read-only table that maps CLR types to the ParameterType used for parameters of
 * that type.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    /// <summary>
    /// Translation "look up" tables. Used to translate types etc.
    /// </summary>
    internal static class LookUpTables
    {
        /// <summary>
        /// The dictionary holds fifteen exact-type keys, so types such as short, ushort, sbyte or
        /// decimal have no entry. Arrays other than byte[], ushort[] and float[] have none either.
        /// byte[] maps to BinaryByteArray and BitArray to BinaryBitArray.
        /// </summary>
        public static readonly IReadOnlyValuePairCollection<Type, ParameterType> TypeMappings = new ReadOnlyValuePairCollection<Type, ParameterType>(
            new Dictionary<Type, ParameterType>
            {
                { typeof(bool), ParameterType.Bool},
                { typeof(uint), ParameterType.UInt},
                { typeof(int), ParameterType.Int},
                { typeof(ulong), ParameterType.ULong},
                { typeof(long), ParameterType.Long},
                {typeof(string), ParameterType.String },
                { typeof(Byte), ParameterType.Byte},
                {typeof(DateTime), ParameterType.DateTime },
                { typeof(TimeSpan), ParameterType.TimeSpan },
                { typeof(BitArray), ParameterType.BinaryBitArray },
                { typeof(byte[]), ParameterType.BinaryByteArray },
                { typeof(float), ParameterType.Float },
                { typeof(double), ParameterType.Double },
                { typeof(ushort[]), ParameterType.UShortArray },
                { typeof(float[]), ParameterType.FloatArray }
            }
        );
    }
}
