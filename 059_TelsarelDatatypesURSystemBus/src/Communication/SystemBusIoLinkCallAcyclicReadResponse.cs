using System.Runtime.Serialization;

namespace Telsarel.Datatypes.URSystemBus.Communication
{
    /// <summary>
    /// Echoes the address of the request so the reply can be matched to it, together with the bytes
    /// read.
    /// </summary>
    [DataContract]
    public class SystemBusIoLinkCallAcyclicReadResponse : SystemBusTransactionResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemBusIoLinkCallAcyclicReadResponse"/> class.
        /// This is required for serialization.
        /// </summary>
        //// Parameterless constructor required, when the class is to be de-/serialized.
        public SystemBusIoLinkCallAcyclicReadResponse()
        {
        }

        [DataMember(IsRequired = true)]
        public byte Port { get; set; }

        [DataMember(IsRequired = true)]
        public ushort DevIndex { get; set; }

        [DataMember(IsRequired = true)]
        public byte SubIndex { get; set; }

        [DataMember(IsRequired = true)]
        public byte[] Data { get; set; }

    }
}
