/*
 * Describes where one parameter sits within a data group: its byte position, bit offset and bit
 * length, plus its order and its CLR type. The type is serialized by name through a private string
 * property.
 */
using System;
using System.Runtime.Serialization;

namespace Telsarel.Datatypes.URSystemBus
{
    [DataContract]
    public class SystemBusParameterMappingInfo
    {
        [DataMember]
        public string Parameter { get; set; }

        /// <summary>
        /// The type goes across by its assembly-qualified name, so both ends must be able to resolve it.
        /// </summary>
        [IgnoreDataMember]
        public Type ParameterType { get; set; }

        [DataMember(Name = "ParameterType")]
        private string ParameterTypeName
        {
            get { return ParameterType == null ? null : ParameterType.AssemblyQualifiedName; }
            // An unresolvable name throws during deserialization. Only a null name gives a null
            // ParameterType.
            set { ParameterType = value == null ? null : Type.GetType(value, true); }
        }

        [DataMember]
        public string DataGroup { get; set; }

        [DataMember]
        public int BytePosition { get; set; }

        [DataMember]
        public byte Offset { get; set; }

        [DataMember]
        public byte BitLength { get; set; }

        [DataMember]
        public byte Order { get; set; }
    }
}
