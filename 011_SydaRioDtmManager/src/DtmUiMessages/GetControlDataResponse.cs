/*
 * Serializable reply with UI info per parameter, keyed by parameter id. The dictionary is not
 * created here and can be null.
 */
using System.Collections.Generic;
using Cynorix.Dtm;
using SydaRio.DtmManager.DtmUiMessages;

using System.Runtime.Serialization;

namespace SydaRio.DtmManager.DtmUiMessages
{
    [DataContract]
    public class GetControlDataResponse : DtmResponseMessage
    {
        [DataMember]
        public Dictionary<string, ParameterUiInfo> ParameterInfos { get; set; }
    }
}
