// Stands in for the FDT 2 standard's Cynorix.Communication.DisconnectResponse: a protocol's answer to a disconnect request.
using System;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication
{
    [DataContract]
    public abstract class DisconnectResponse : CommunicationMessage<DisconnectResponse>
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
