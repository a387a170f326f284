// Stands in for the FDT 2 standard's Cynorix.Communication.ConnectResponse: a protocol's answer to a connect request, naming the connection it opened.
using System;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication
{
    [DataContract]
    public abstract class ConnectResponse : CommunicationMessage<ConnectResponse>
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
    }
}
