using System.Runtime.Serialization;

namespace Telsarel.Datatypes.URSystemBus.Communication
{
    /// <summary>
    /// Echoes the written address and carries no data.
    /// </summary>
    [DataContract]
    public class SystemBusIoLinkCallAcyclicWriteResponse : SystemBusTransactionResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemBusIoLinkCallAcyclicWriteResponse"/> class.
        /// This is required for serialization.
        /// </summary>
        //// Parameterless constructor required, when the class is to be de-/serialized.
        public SystemBusIoLinkCallAcyclicWriteResponse()
        {
        }

        [DataMember(IsRequired = true)]
        public byte Port { get; set; }

        [DataMember(IsRequired = true)]
        public ushort DevIndex { get; set; }

        [DataMember(IsRequired = true)]
        public byte SubIndex { get; set; }

    }
}
