/*
 * DTM event message carrying the UI descriptions of online parameters as an array of
 * ParameterUiInfo.
 */
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.DtmUiMessages
{
    [DataContract]
    public class OnlineParametersChangedEventData : Cynorix.Dtm.DtmEventMessage
    {
        [DataMember]
        public ParameterUiInfo[] ParameterUiInfos
        {
            get;
            set;
        }
    }
}
