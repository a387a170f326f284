/*
 * Serializable request naming a page by PageId plus a list of parameter id strings. The
 * constructor leaves ParameterIds null until a caller assigns it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Cynorix.Dtm;

namespace SydaRio.DtmManager.DtmUiMessages
{
    [DataContract]
    public class GetSummaryStateRequest : RequestBase
    {
        [DataMember]
        public Guid PageId { get; set; }

        [DataMember]
        public IList<string> ParameterIds { get; set; }

        public GetSummaryStateRequest(Guid invokeId) : base(invokeId)
        {
        }
    }
}
