/*
 * Request derived from RequestBase that carries a LockData flag, set once in the constructor with
 * the invoke Guid and serialized as a DataMember.
 */
using System;
using System.Runtime.Serialization;
using SydaRio.DtmManager.DtmUiMessages;

namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    [DataContract]
    public class LockDataRequestMessage : RequestBase
    {
        public LockDataRequestMessage(Guid invokeId, bool lockData) : base(invokeId)
        {
            this.LockData = lockData;
        }

        [DataMember]
        public bool LockData { get; private set; }
    }
}
