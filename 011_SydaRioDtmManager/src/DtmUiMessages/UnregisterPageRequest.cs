/*
 * Request message that removes the page registration identified by PageId; the invoke id goes to
 * RequestBase.
 */
using System;
using System.Runtime.Serialization;
using Cynorix.Dtm;

namespace SydaRio.DtmManager.DtmUiMessages
{
    [DataContract]
    public class UnregisterPageRequest
        : RequestBase
    {
        public UnregisterPageRequest(Guid invokeId)
            : base(invokeId)
        {
        }

        [DataMember]
        public Guid PageId
        {
            get;
            set;
        }
    }
}
