/*
 * A synchronizer exposes a lock with separate read and write acquire and release calls, each
 * acquire taking a timeout.
 */
namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Synchronization
{
    public interface IDataModelSynchronizer
    {
        ILock Lock { get; }
    }

    public interface ILock
    {
        void ObtainWriteLock(int timeout);

        void ReleaseWriteLock();

        void ObtainReadLock(int timeout);

        void ReleaseReadLock();
    }
}
