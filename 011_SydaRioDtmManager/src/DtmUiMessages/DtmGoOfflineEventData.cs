/*
 * Serializable event message with no payload of its own, so receivers tell it apart by its type.
 */
using Cynorix.Dtm;
using SydaRio.DtmManager.DtmUiMessages;
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.DtmUiMessages
{
    [DataContract]
    public class DtmGoOfflineEventData : DtmEventMessage
    {
        // ---------------------------------------------------------------------------------------------
    }
}
