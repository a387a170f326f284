/*
 * Data-contract request naming a page by Guid; the constructor passes the invoke id to
 * RequestBase.
 */
namespace SydaRio.DtmManager.DtmUiMessages
{
    using System;

    using Cynorix.Dtm;
    using System.Runtime.Serialization;

    [DataContract]
    public class RegisterPageRequest : RequestBase
    {
        public RegisterPageRequest(Guid invokeId) : base(invokeId)
        {
        }

        [DataMember]
        public Guid PageId { get; set; }
    }
}
