/*
 * Request whose LockData flag states whether the data should be locked. The flag is fixed at
 * construction alongside the invoke id.
 */
using System;
using System.Runtime.Serialization;

using SydaRio.DtmManager.DtmUiMessages;

namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    [DataContract]
    public class LockDataRequestMessage : RequestBase
    {
        public LockDataRequestMessage(bool lockData, Guid invokeId)
            : base(invokeId)
        {
            LockData = lockData;
        }

        [DataMember]
        public bool LockData { get; private set; }
    }
}
