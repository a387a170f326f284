using System.Runtime.Serialization;

namespace Telsarel.Datatypes.URSystemBus.Communication
{
    /// <summary>
    /// An acyclic IO-Link read addressed by port, index and subindex.
    /// </summary>
    [DataContract]
    public class SystemBusIoLinkCallAcyclicReadRequest : SystemBusTransactionRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemBusIoLinkCallAcyclicReadRequest"/> class.
        /// This is required for serialization.
        /// </summary>
        //// Parameterless constructor required, when the class is to be de-/serialized.
        public SystemBusIoLinkCallAcyclicReadRequest()
        {
        }

        [DataMember(IsRequired = true)]
        public byte Port { get; set; }

        /// <summary>
        /// A ushort holds 0 to 65535, while port and subindex fit in a byte.
        /// </summary>
        [DataMember(IsRequired = true)]
        public ushort DevIndex { get; set; }

        [DataMember(IsRequired = true)]
        public byte SubIndex { get; set; }

    }
}
