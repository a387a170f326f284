using System.Runtime.Serialization;

namespace Telsarel.Datatypes.URSystemBus.Communication
{
    /// <summary>
    /// The address fields are required, but Data is not, so it may be absent after deserialization.
    /// </summary>
    [DataContract]
    public class SystemBusIoLinkCallAcyclicWriteRequest : SystemBusTransactionRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemBusIoLinkCallAcyclicWriteRequest"/> class.
        /// This is required for serialization.
        /// </summary>
        //// Parameterless constructor required, when the class is to be de-/serialized.
        public SystemBusIoLinkCallAcyclicWriteRequest()
        {
        }

        [DataMember(IsRequired = true)]
        public byte Port { get; set; }

        [DataMember(IsRequired = true)]
        public ushort DevIndex { get; set; }

        [DataMember(IsRequired = true)]
        public byte SubIndex { get; set; }

        [DataMember]
        public byte[] Data { get; set; }
    }
}
