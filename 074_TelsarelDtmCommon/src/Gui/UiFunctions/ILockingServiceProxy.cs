/*
 * Reports the current device lock state and locks the data set, handing back a disposable lock
 * handle.
 */
using System;
using Telsarel.Dtm.Common.BusinessLogic.Messages;

namespace Telsarel.Dtm.Common.Gui.UiFunctions
{
    public interface ILockingServiceProxy
    {
        DeviceLockState CurrentLockState { get;}

        Fdt.Frame.Storage.LockResult LockDataset(out IDisposable lockHandle);
    }
}
