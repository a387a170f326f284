/*
 * Abstract base for requests that take an invoke id at construction and keep it as a settable data
 * member.
 */
namespace SydaRio.DtmManager.DtmUiMessages
{
    using System;

    using Cynorix.Dtm;
    using System.Runtime.Serialization;

    [DataContract]
    public abstract class RequestBase : DtmRequestMessage
    {
        protected RequestBase(Guid invokeId)
        {
            InvokeId = invokeId;
        }

        [DataMember]
        public Guid InvokeId { get; set; }
    }
}
