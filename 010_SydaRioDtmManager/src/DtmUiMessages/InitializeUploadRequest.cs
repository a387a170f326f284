/*
 * Serializable request that maps GUID keys to lists of parameter id strings. The constructor
 * starts with an empty dictionary, so callers can add entries directly.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Cynorix.Dtm;

namespace SydaRio.DtmManager.DtmUiMessages
{
    [DataContract]
    public class InitializeUploadRequest : RequestBase
    {
        [DataMember]
        public IDictionary<Guid, IList<string>> ParameterIds { get; set; }

        public InitializeUploadRequest(Guid invokeId) : base(invokeId)
        {
            ParameterIds = new Dictionary<Guid, IList<string>>();
        }
    }
}
