/*
 * Request derived from RequestBase that carries an integer CommandId, set once in the constructor
 * next to the invoke Guid and required during deserialization.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    using System;
    using System.Runtime.Serialization;
    using SydaRio.DtmManager.DtmUiMessages;

    [DataContract]
    public class InvokeCommandRequest : RequestBase
    {
        public InvokeCommandRequest(
            Guid invokeId,
            int commandId) :
            base(invokeId)
        {
            CommandId = commandId;
        }

        [DataMember(IsRequired = true)]
        public int CommandId { get; private set; }
    }
}
