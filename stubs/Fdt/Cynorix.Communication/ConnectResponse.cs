// Stands in for the FDT 2 standard's Cynorix.Communication.ConnectResponse: a protocol's answer to a connect request, naming the connection it opened.
using System;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication
{
    [DataContract]
    public class ConnectResponse : CommunicationMessage
    {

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
        [DataMember]
        public Guid CommunicationReference { get; set; }
    }
}
