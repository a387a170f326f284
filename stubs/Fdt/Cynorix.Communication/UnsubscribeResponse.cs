// Stands in for the FDT 2 standard's Cynorix.Communication.UnsubscribeResponse: the base of a protocol's answer to an unsubscribe request.
using System.Runtime.Serialization;

namespace Cynorix.Communication
{
    [DataContract]
    public abstract class UnsubscribeResponse : CommunicationMessage<UnsubscribeResponse>
    {
        /// <summary>
        /// Declares no members of its own, so there is nothing here to check.
        /// </summary>
        public virtual void Verify()
        {
        }
    }
}
