/*
 * Event message derived from DtmEventMessage that carries no fields of its own.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    using Cynorix.Dtm;
    using System.Runtime.Serialization;

    [DataContract]
    public class SyncStateChangedMessage : DtmEventMessage
    {
        public SyncStateChangedMessage()
        {
        }
    }
}
