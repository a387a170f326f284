/*
 * Serializable request that names a page by PageId. The constructor sets Apply to true, so a
 * caller must clear it to send false.
 */
using System;
using System.Runtime.Serialization;
using Cynorix.Dtm;

namespace SydaRio.DtmManager.DtmUiMessages
{
    [DataContract]
    public class ApplyChangesRequest : RequestBase
    {
        [DataMember]
        public Guid PageId { get; set; }

        [DataMember]
        public bool Apply { get; set; }

        public ApplyChangesRequest(Guid invokeId) : base(invokeId)
        {
            Apply = true;
        }
    }
}
