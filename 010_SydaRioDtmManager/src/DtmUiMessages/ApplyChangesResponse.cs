/*
 * Serializable response message that adds no data members to its DtmResponseMessage base.
 */
using System.Runtime.Serialization;
using Cynorix.Dtm;

namespace SydaRio.DtmManager.DtmUiMessages
{
    [DataContract]
    public class ApplyChangesResponse : DtmResponseMessage
    {
    }
}
