// Stand-in for Cynorix.Communication.SubscribeResponse, an FDT 2 communication message (only what the parts call).
using System;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication
{
    [DataContract]
    public class SubscribeResponse : FdtDatatype<SubscribeResponse>
    {
        [DataMember]
        public Guid CommunicationReference { get; set; }
        /// <summary>
        /// Declares no members of its own, so there is nothing here to check.
        /// </summary>
        public virtual void Verify()
        {
        }
    }
}
