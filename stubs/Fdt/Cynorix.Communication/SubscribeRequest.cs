// Stands in for the FDT 2 standard's Cynorix.Communication.SubscribeRequest: the base of a protocol's request to subscribe to device data.
using System.Runtime.Serialization;

namespace Cynorix.Communication
{
    [DataContract]
    public abstract class SubscribeRequest : CommunicationMessage<SubscribeRequest>
    {
        /// <summary>
        /// Declares no members of its own, so there is nothing here to check.
        /// </summary>
        public virtual void Verify()
        {
        }
    }
}
