/*
 * Serializable response that holds, per GUID key, a dictionary from parameter id string to
 * ParameterUiInfo. The constructor creates the outer dictionary empty, ready for filling.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Cynorix.Dtm;

namespace SydaRio.DtmManager.DtmUiMessages
{
    [DataContract]
    public class InitializeUploadResponse : DtmResponseMessage
    {
        [DataMember]
        public Dictionary<Guid, Dictionary<string, ParameterUiInfo>> ParameterInfos { get; set; }

        public InitializeUploadResponse()
        {
            ParameterInfos = new Dictionary<Guid, Dictionary<string, ParameterUiInfo>>();
        }
    }
}
