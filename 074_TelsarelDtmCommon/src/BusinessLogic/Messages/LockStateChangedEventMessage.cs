/*
 * Event message announcing a changed device lock. The new DeviceLockState is given to the
 * constructor and serialized as a data member.
 */
using System.Runtime.Serialization;

using Cynorix.Dtm;

namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    [DataContract]
    public class LockStateChangedEventMessage : DtmEventMessage
    {
        public LockStateChangedEventMessage(DeviceLockState newDeviceLockState)
        {
            DeviceLockState = newDeviceLockState;
        }

        [DataMember]
        public DeviceLockState DeviceLockState { get; private set; }
    }
}
