/*
 * Data-contract request naming a page and a parameter id and carrying a ParameterUiInfo as the
 * value; the constructor passes the invoke id to RequestBase.
 */
namespace SydaRio.DtmManager.DtmUiMessages
{
    using System;

    using Cynorix.Dtm;
    using System.Runtime.Serialization;

    [DataContract]
    public class SetControlDataRequest : RequestBase
    {
        public SetControlDataRequest(Guid invokeId) : base(invokeId)
        {
        }

        [DataMember]
        public Guid PageId { get; set; }

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public ParameterUiInfo Value { get; set; }

    }
}
