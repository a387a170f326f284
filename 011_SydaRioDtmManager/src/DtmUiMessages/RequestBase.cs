/*
 * Base for the UI request messages; InvokeId is set only by the constructor or by deserialization,
 * through its private setter.
 */
using System;
using System.Runtime.Serialization;
using Cynorix.Dtm;

namespace SydaRio.DtmManager.DtmUiMessages
{
    [DataContract]
    public abstract class RequestBase
        : Cynorix.Dtm.DtmRequestMessage
    {
        protected RequestBase(Guid invokeId)
        {
            InvokeId = invokeId;
        }

        [DataMember]
        public Guid InvokeId
        {
            get;
            private set;
        }
    }
}
