/*
 * Payload-free serializable event message, which receivers tell apart only by its type.
 */
using Cynorix.Dtm;
using SydaRio.DtmManager.DtmUiMessages;
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.DtmUiMessages
{
  
    [DataContract]
    public class DtmGoOnlineEventData : DtmEventMessage
    {
    }
}
