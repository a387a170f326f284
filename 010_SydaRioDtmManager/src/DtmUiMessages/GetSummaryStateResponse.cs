/*
 * Data-contract response carrying a single ParameterState value in SummaryState.
 */
namespace SydaRio.DtmManager.DtmUiMessages
{
    using SydaRio.DtmManager.Parameter.Types.Core;

    using Cynorix.Dtm;
    using System.Runtime.Serialization;

    [DataContract]
    public class GetSummaryStateResponse : DtmResponseMessage
    {
        [DataMember]
        public ParameterState SummaryState { get; set; }
    }
}
