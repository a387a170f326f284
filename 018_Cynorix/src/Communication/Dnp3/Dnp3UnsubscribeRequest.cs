/*
 * Unsubscribe request whose Verify override runs only the base check.
 */
using System.Runtime.Serialization;

namespace Cynorix.Communication.Dnp3
{
    [DataContract]
    public class Dnp3UnsubscribeRequest : UnsubscribeRequest
    {
        public override void Verify()
        {
            base.Verify();
        }
    }
}
