/*
 * Data-contract response type that adds no members to DtmResponseMessage.
 */
namespace SydaRio.DtmManager.DtmUiMessages
{
    using Cynorix.Dtm;
    using System.Runtime.Serialization;

    [DataContract]
    public class CyclicUpdateResponse : DtmResponseMessage
    {
    }
}
