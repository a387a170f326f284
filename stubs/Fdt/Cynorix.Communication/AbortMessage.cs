// Stands in for the FDT 2 standard's Cynorix.Communication.AbortMessage: the base of a protocol's
// message that aborts a connection, with the details of why.
using System;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication
{
    [DataContract]
    public abstract class AbortMessage : CommunicationMessage
    {
        [DataMember]
        public FdtList<AbortDetails> Details { get; set; }

        [DataMember]
        public string Message { get; set; }

        /// <summary>
        /// A message that names no connection fails verification.
        /// </summary>
        public virtual void Verify()
        {
            if (CommunicationReference == Guid.Empty)
            {
                throw new VerifyException(GetType().Name + ": the communication reference is not set.");
            }
        }
        [DataMember]
        public Guid CommunicationReference { get; set; }
    }
}
