/*
 * Request message that registers a UI page under PageId; the invoke id is passed to RequestBase.
 */
using System;
using System.Runtime.Serialization;
using Cynorix.Dtm;

namespace SydaRio.DtmManager.DtmUiMessages
{
    [DataContract]
    public class RegisterPageRequest
        : RequestBase
    {
        public RegisterPageRequest(Guid invokeId)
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
