/*
 * Carries the new device lock state as event data, fixed at construction; EventAggregator raises
 * DeviceLockStateChanged with it.
 */
using System;
using Telsarel.Dtm.Common.BusinessLogic.Messages;

namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    public class DeviceLockStateChangedEventArgs : EventArgs
    {
        public DeviceLockStateChangedEventArgs(DeviceLockState newDeviceLockState)
        {
            this.NewDeviceLockState = newDeviceLockState;
        }

        public DeviceLockState NewDeviceLockState { get; private set; }
    }
}
