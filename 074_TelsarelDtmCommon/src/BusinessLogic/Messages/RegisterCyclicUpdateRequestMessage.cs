/*
 * Request to register cyclic updates. Besides the invoke id it can carry a DtmRequestMessage. That
 * message stays null when the one-argument constructor is used, and it remains publicly settable.
 */
using System;
using System.Runtime.Serialization;

using Cynorix.Dtm;
using SydaRio.DtmManager.DtmUiMessages;

namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    [DataContract]
    public class RegisterCyclicUpdateRequestMessage : RequestBase
    {
        public RegisterCyclicUpdateRequestMessage(Guid invokeId)
            : base(invokeId)
        {
        }

        public RegisterCyclicUpdateRequestMessage(Guid invokeId, DtmRequestMessage dtmRequestMessage)
            : base(invokeId)
        {
            DtmRequestMessage = dtmRequestMessage;
        }

        [DataMember]
        public DtmRequestMessage DtmRequestMessage { get; set; }
    }
}
