using System.Threading.Tasks;
using Cynorix.Communication;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.BusinessLogic.Model;
namespace Telsarel.Dtm.Common.Gui.UiFunctions
{
    /// <summary>
    /// Provides a proxy object through which the application checks for a device wide locking.
    /// </summary>
    public interface ILockingServiceProxy
    {
        /// <summary>
        /// Gets the current locking state of the loaded dataset
        /// </summary>
        /// <returns>A <see cref="Task{DeviceLockState}"/> holding the state and possibly the DTM instance owning the lock.</returns>
        Task<DeviceLockState> GetCurrentLockStateAsync();

        /// <summary>
        /// Locks the dataset
        /// </summary>
        /// <returns>A Task containing the result.</returns>
        Task<Result<System.IDisposable>> LockDatasetAsync();
    }
}
