/*
 * Serializable reply that holds a single ParameterState as the summary for a page or a set of
 * parameters.
 */
using System.Runtime.Serialization;
using SydaRio.DtmManager.DtmUiMessages;
using Cynorix.Dtm;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.DtmUiMessages
{
    [DataContract]
    public class GetSummaryStateResponse : DtmResponseMessage
    {
        [DataMember]
        public ParameterState SummaryState { get; set; }
    }
}
