/*
 * Type binder given to BinaryFormatter when known-type lists are read back, so that only
 * serialized Type descriptions are accepted.
 */
using System;
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.Custom
{
    /// <summary>
    /// Restricts the binary deserialization of known-type lists to type descriptions.
    /// </summary>
    internal sealed class KnownTypesBinder : SerializationBinder
    {
        /// <summary>
        /// Returning null lets the formatter bind mscorlib Type, RuntimeType, their arrays and
        /// UnitySerializationHolder normally; any other name, or a null assembly name, throws
        /// SerializationException and aborts the read.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            var isCoreLibrary = assemblyName != null
                && assemblyName.StartsWith("mscorlib", StringComparison.OrdinalIgnoreCase);

            if (isCoreLibrary
                && (typeName == "System.UnitySerializationHolder"
                    || typeName == "System.RuntimeType"
                    || typeName == "System.RuntimeType[]"
                    || typeName == "System.Type"
                    || typeName == "System.Type[]"))
            {
                return null;
            }

            throw new SerializationException("Unexpected type in known-types data: " + typeName);
        }
    }
}
