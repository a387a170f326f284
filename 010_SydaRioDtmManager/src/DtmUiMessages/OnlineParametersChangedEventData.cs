/*
 * Data-contract event message carrying an array of ParameterUiInfo entries.
 */
namespace SydaRio.DtmManager.DtmUiMessages
{
    using Cynorix.Dtm;
    using System.Runtime.Serialization;

    [DataContract]
    public class OnlineParametersChangedEventData : DtmEventMessage
    {
        [DataMember]
        public ParameterUiInfo[] ParameterUiInfos { get; set; }
    }
}
