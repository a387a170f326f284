// Stand-in for Cynorix.Communication.ConnectRequest, the FDT 2 message that opens a connection to a device (only what the parts call).
using System;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication
{
    [DataContract]
    public class ConnectRequest : FdtDatatype<ConnectRequest>
    {
        [DataMember]
        public Guid CommunicationReference { get; set; }

        [DataMember]
        public Guid DtmSystemTag { get; set; }

        /// <summary>Gets the protocol of the connection; each protocol's request names its own.</summary>
        public virtual Guid ProtocolId => Guid.Empty;

        /// <summary>
        /// A request that names no protocol fails verification.
        /// </summary>
        public virtual void Verify()
        {
            if (ProtocolId == Guid.Empty)
            {
                throw new VerifyException(GetType().Name + ": the protocol id is not set.");
            }
        }
    }
}
