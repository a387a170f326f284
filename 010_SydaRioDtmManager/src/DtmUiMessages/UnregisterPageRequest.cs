/*
 * Data-contract request naming a page by Guid, with the invoke id that the constructor hands to
 * RequestBase.
 */
namespace SydaRio.DtmManager.DtmUiMessages
{
    using System;

    using Cynorix.Dtm;
    using System.Runtime.Serialization;

    [DataContract]
    public class UnregisterPageRequest : RequestBase
    {
        public UnregisterPageRequest(Guid invokeId) : base(invokeId)
        {
        }

        [DataMember]
        public Guid PageId { get; set; }
    }
}
