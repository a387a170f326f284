using System;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.BusinessLogic.Model;

namespace Telsarel.Dtm.Common.BusinessLogic
{
    /// <summary>
    /// Interface for devices that offer a writing lock.
    /// </summary>
    /// <typeparam name="TRequest">Type of TransactionRequest</typeparam>
    /// <typeparam name="TResponse">Type of TransactionResponse</typeparam>
    public interface ILockingService<out TRequest, TResponse>
        where TRequest : TransactionRequest
        where TResponse : TransactionResponse
    {
        /// <summary>
        /// Gets the current locking state.
        /// </summary>
        DeviceLockState DeviceLockState { get; }

        /// <summary>
        /// Raised, when the locking state is changed
        /// </summary>
        event EventHandler<DeviceLockStateChangedEventArgs>? DeviceLockStateChanged;

        /// <summary>
        /// Requests the device lock through the given connection and reports the outcome as a
        /// Result. lockLostCallback is for being told later that a held lock was lost.
        /// DeviceLockState and DeviceLockStateChanged tell who currently holds the lock.
        /// </summary>
        Task<Result<IDisposable>> LockDeviceAsync(
            Communication.IDeviceConnection<TRequest, TResponse> deviceConnection,
            Action lockLostCallback,
            CancellationToken cancellationToken);
    }
}
