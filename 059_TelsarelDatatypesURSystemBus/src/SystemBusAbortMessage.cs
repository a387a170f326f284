using Cynorix.Communication;
using System;
using System.Runtime.Serialization;

namespace Telsarel.Datatypes.URSystemBus
{
    /// <summary>
    /// A SystemBusAbortMessage contains the information to the abort a pending AcyclicTransaction.
    /// </summary>
    [DataContract]
    public class SystemBusAbortMessage : AbortMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemBusAbortMessage"/> class.
        /// </summary>
        /// <param name="communicationRef">The communication reference.</param>
        /// <param name="details">The abort details.</param>
        public SystemBusAbortMessage(Guid communicationRef, Fdt.FdtList<AbortDetails> details)
        {
            // The reference selects which connection's pending transactions the abort applies to;
            // the details list is stored as given, so a null or empty list passes through
            // unchanged.
            CommunicationReference = communicationRef;
            Details = details;
        }
    }
}
