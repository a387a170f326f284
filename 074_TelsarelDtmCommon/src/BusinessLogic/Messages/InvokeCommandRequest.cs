/*
 * Request to run one command, identified by its integer CommandId. IsRequired makes
 * deserialization fail when the id is absent.
 */
using System;
using System.Runtime.Serialization;

using SydaRio.DtmManager.DtmUiMessages;

namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    [DataContract]
    public class InvokeCommandRequest : RequestBase
    {
        public InvokeCommandRequest(Guid invokeId, int commandId)
            : base(invokeId)
        {
            CommandId = commandId;
        }

        [DataMember(IsRequired = true)]
        public int CommandId { get; private set; }
    }
}
