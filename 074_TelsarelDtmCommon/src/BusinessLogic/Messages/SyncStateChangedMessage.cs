/*
 * Event message signalling a sync state change; it carries no state value itself.
 */
using System.Runtime.Serialization;

using Cynorix.Dtm;

namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    [DataContract]
    public class SyncStateChangedMessage : DtmEventMessage
    {
    }
}
