/*
 * Maps CLR types to parameter types in one static table, built once by the static constructor and
 * read by ValueParameterDefinition to derive a definition's ParameterType from its generic
 * argument.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    internal static class LookUpTables
    {
        public static readonly IReadOnlyValuePairCollection<Type, ParameterType> TypeMappings;

        static LookUpTables()
        {
            // Keys match exact types only: int? or short, for example, are distinct types with no
            // entry here, and each listed type maps to exactly one ParameterType.
            var typeMappings = new Dictionary<Type, ParameterType>
            {
                { typeof(bool), ParameterType.Bool },
                { typeof(uint), ParameterType.UInt } ,
                { typeof(int), ParameterType.Int },
                { typeof(ulong), ParameterType.ULong },
                { typeof(long), ParameterType.Long },
                { typeof(string), ParameterType.String },
                { typeof(byte), ParameterType.Byte },
                { typeof(DateTime), ParameterType.DateTime },
                { typeof(TimeSpan), ParameterType.TimeSpan },
                { typeof(BitArray), ParameterType.BinaryBitArray },
                { typeof(byte[]), ParameterType.BinaryByteArray },
                { typeof(float), ParameterType.Float },
                { typeof(double), ParameterType.Double },
                { typeof(ushort[]), ParameterType.UShortArray },
                { typeof(float[]), ParameterType.FloatArray },
            };

            // The dictionary is referenced only through this wrapper field.
            TypeMappings = new ReadOnlyValuePairCollection<Type, ParameterType>(typeMappings);
        }
    }
}
