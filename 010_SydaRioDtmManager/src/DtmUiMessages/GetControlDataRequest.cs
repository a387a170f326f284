/*
 * Data-contract request naming a page, a list of parameter ids and the DataSource to read them
 * from; the constructor passes the invoke id to RequestBase.
 */
namespace SydaRio.DtmManager.DtmUiMessages
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using Cynorix.Dtm;
    using SydaRio.DtmManager.ParameterExposure;

    [DataContract]
    public class GetControlDataRequest : RequestBase
    {
        public GetControlDataRequest(Guid invokeId) : base(invokeId)
        {
        }

        [DataMember]
        public Guid PageId { get; set; }

        [DataMember]
        public IList<string> ParameterIds { get; set; }

        [DataMember]
        public DataSource DataSource { get; set; }
    }
}
