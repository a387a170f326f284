// Stand-in for Cynorix.Communication.AbortMessage, the FDT 2 message telling that a connection was aborted (only what the parts call).
using System;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication
{
    [DataContract]
    public class AbortMessage : FdtDatatype<AbortMessage>
    {
        [DataMember]
        public Guid CommunicationReference { get; set; }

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
    }
}
