// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication
{
    [DataContract]
    public abstract class AbortMessage
    {
        [DataMember]
        public Guid CommunicationReference { get; set; }

        /// <summary>Why the communication was aborted.</summary>
        [DataMember]
        public FdtList<AbortDetails> Details { get; set; }
    }
}
