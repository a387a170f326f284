// Stands in for the FDT 2 standard's Cynorix.Communication.SubscribeResponse: the base of a protocol's answer to a subscribe request.
using System.Runtime.Serialization;

namespace Cynorix.Communication
{
    [DataContract]
    public abstract class SubscribeResponse : CommunicationMessage<SubscribeResponse>
    {
        /// <summary>
        /// Declares no members of its own, so there is nothing here to check.
        /// </summary>
        public virtual void Verify()
        {
        }
    }
}
