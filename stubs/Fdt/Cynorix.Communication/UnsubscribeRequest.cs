// Stands in for the FDT 2 standard's Cynorix.Communication.UnsubscribeRequest: the base of a protocol's request to end a subscription.
using System.Runtime.Serialization;

namespace Cynorix.Communication
{
    [DataContract]
    public abstract class UnsubscribeRequest : CommunicationMessage<UnsubscribeRequest>
    {
        /// <summary>
        /// Declares no members of its own, so there is nothing here to check.
        /// </summary>
        public virtual void Verify()
        {
        }
    }
}
