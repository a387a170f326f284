/*
 * Event message derived from DtmEventMessage that carries the new DeviceLockState, set once by the
 * constructor and serialized as a DataMember.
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
            this.DeviceLockState = newDeviceLockState;
        }

        [DataMember]
        public DeviceLockState DeviceLockState { get; private set; }
    }
}
