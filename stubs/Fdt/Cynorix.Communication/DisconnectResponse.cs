// Stand-in for Cynorix.Communication.DisconnectResponse, an FDT 2 communication message (only what the parts call).
using System;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication
{
    [DataContract]
    public class DisconnectResponse : FdtDatatype<DisconnectResponse>
    {
        [DataMember]
        public Guid CommunicationReference { get; set; }

        /// <summary>
        /// A response that names no connection fails verification.
        /// </summary>
        public virtual void Verify()
        {
            if (CommunicationReference == Guid.Empty)
            {
                throw new VerifyException(GetType().Name + ": the communication reference is not set.");
            }
        }
        /// <summary>The communication (connection) this message belongs to.</summary>
    }
}
