/*
 * Data-contract request carrying an Id, an array of parameter ids and an integer interval; the
 * constructor hands the invoke id to RequestBase.
 */
namespace SydaRio.DtmManager.DtmUiMessages
{
    using System;

    using Cynorix.Dtm;
    using System.Runtime.Serialization;

    [DataContract]
    public class CyclicUpdateRequest : RequestBase
    {
        public CyclicUpdateRequest(Guid invokeId) : base(invokeId)
        {
        }

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string[] ParameterIds { get; set; }

        [DataMember]
        public int Interval { get; set; }
    }
}
