using System;
using System.Runtime.Serialization;
using Fdt;
using Cynorix.Communication;

namespace Telsarel.Datatypes.Cbx.Communication
{
    /// <summary>
    /// Messages of this type are used when a DTM sends an abort encapsulated within a ChannelRequest.
    /// </summary>
    [DataContract]
    public class CbxAbortMessage : AbortMessage
    {
        /// <summary>
        /// Constructs a new AbortMessage
        /// </summary>
        public CbxAbortMessage(Guid communicationRef, FdtList<AbortDetails> details)
        {
            // The reference names the communication to abort; details are stored as passed, null
            // included.
            CommunicationReference = communicationRef;
            Details = details;
        }
    }
}
