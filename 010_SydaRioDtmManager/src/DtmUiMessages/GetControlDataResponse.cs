/*
 * Data-contract response mapping string keys to ParameterUiInfo entries; the dictionary stays null
 * until a sender sets it.
 */
namespace SydaRio.DtmManager.DtmUiMessages
{
    using System.Collections.Generic;

    using Cynorix.Dtm;
    using System.Runtime.Serialization;

    [DataContract]
    public class GetControlDataResponse : DtmResponseMessage
    {
        [DataMember]
        public Dictionary<string, ParameterUiInfo> ParameterInfos { get; set; }
    }
}
