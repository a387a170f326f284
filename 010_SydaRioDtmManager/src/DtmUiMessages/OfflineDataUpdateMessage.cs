/*
 * Data-contract event message that adds no members of its own to DtmEventMessage.
 */
namespace SydaRio.DtmManager.DtmUiMessages
{
    using Cynorix.Dtm;
    using System.Runtime.Serialization;

    [DataContract]
    public class OfflineDataUpdateMessage : DtmEventMessage
    {
    }
}
