/*
 * Groups the lock-state messages. The request carries only an invoke id, and the response holds
 * the DeviceLockState set at construction. LockDataResponseMessage is declared partial with no
 * members, so its members can come from other declarations of the class.
 */
using System;
using System.Runtime.Serialization;

using Cynorix.Dtm;
using SydaRio.DtmManager.DtmUiMessages;

namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    [DataContract]
    public class GetDeviceLockStateRequestMessage : RequestBase
    {
        public GetDeviceLockStateRequestMessage(Guid invokeId)
            : base(invokeId)
        {
        }
    }

    [DataContract]
    public class GetDeviceLockStateResponseMessage : DtmResponseMessage
    {
        public GetDeviceLockStateResponseMessage(DeviceLockState deviceLockState)
        {
            DeviceLockState = deviceLockState;
        }

        [DataMember]
        public DeviceLockState DeviceLockState { get; private set; }
    }

    public partial class LockDataResponseMessage : DtmResponseMessage
    {
    }
}
