using System;
using System.Collections;
using System.Collections.Generic;

namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    /// <summary>
    /// This is used to map the standard parameter value types to <see cref="ParameterType"/>.
    /// </summary>
    internal static class LookUpTables
    {
        /// <summary>
        /// Gets the type mappings.
        /// </summary>
        public static readonly IReadOnlyValuePairCollection<Type, ParameterType> TypeMappings
            = new ReadOnlyValuePairCollection<Type, ParameterType>(new Dictionary<Type, ParameterType>
                                                                       {
                                                                           {typeof (bool), ParameterType.Bool},
                                                                           {typeof (uint), ParameterType.UInt},
                                                                           {typeof (int), ParameterType.Int},
                                                                           {typeof (ulong), ParameterType.ULong},
                                                                           {typeof (long), ParameterType.Long},
                                                                           {typeof (string), ParameterType.String},
                                                                           {typeof (byte), ParameterType.Byte },
                                                                           {typeof (DateTime), ParameterType.DateTime},
                                                                           {typeof (TimeSpan), ParameterType.TimeSpan},
                                                                           {typeof (BitArray), ParameterType.BinaryBitArray},
                                                                           {typeof (byte[]), ParameterType.BinaryByteArray},
                                                                           {typeof (float), ParameterType.Float},
                                                                           {typeof (double), ParameterType.Double}
                                                                       });
    }
}
