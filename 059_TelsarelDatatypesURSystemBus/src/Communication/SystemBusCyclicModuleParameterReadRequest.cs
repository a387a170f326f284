/*
 * Carries a serializable request to read cyclic parameters on one port. The request holds a list
 * of channels, and each channel holds an array of parameter entries with name, value, order, data
 * type and bit placement. Each entry's data type is sent only as an assembly-qualified name string
 * and is turned back into a Type when read.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Telsarel.Datatypes.URSystemBus.Communication
{
    [DataContract]
    public class SystemBusCyclicModuleParameterReadRequest : SystemBusTransactionRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemBusCyclicModuleParameterReadRequest"/> class.
        /// This is required for serialization.
        /// </summary>
        //// Parameterless constructor required, when the class is to be de-/serialized.
        public SystemBusCyclicModuleParameterReadRequest()
        {
        }

        [DataMember(IsRequired = true)]
        public byte Port { get; set; }

        [DataMember(IsRequired = true)]
        public List<Channel> ChannelParams;
    }

    [DataContract]
    public class Channel
    {
        [DataMember(IsRequired = true)]
        public ParamValues[] Parameters;
    }


    [DataContract]
    public class ParamValues
    {
        [DataMember(IsRequired = true)]
        public String Name { get; set; }

        [DataMember(IsRequired = true)]
        public String Value { get; set; }

        [DataMember(IsRequired = true)]
        public int Order { get; set; }

        [IgnoreDataMember]
        public Type DataType { get; set; }

        /// <summary>
        /// The serializer reads and writes this private property under the name DataType. A null
        /// Type round-trips as null.
        /// </summary>
        [DataMember(Name = "DataType", IsRequired = true)]
        private string DataTypeName
        {
            get { return DataType == null ? null : DataType.AssemblyQualifiedName; }
            // Type.GetType with throwOnError set to true makes deserialization throw if the name
            // cannot be resolved, rather than leaving DataType null.
            set { DataType = value == null ? null : Type.GetType(value, true); }
        }

        [DataMember(IsRequired = true)]
        public ushort BitLength { get; set; }

        [DataMember(IsRequired = true)]
        public ushort BytePosition { get; set; }

        [DataMember(IsRequired = true)]
        public ushort Offset { get; set; }
    }
}
