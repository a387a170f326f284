/*
 * Holds one granted lock: its id, the callback run when the device lock is lost, and the
 * connection used to write the lock register when refreshing or releasing it.
 */
using System;
using Telsarel.Dtm.Common.BusinessLogic.Communication;

namespace Telsarel.Dtm.Common.BusinessLogic
{
    internal class LockInfo<TRequest, TResponse> where TRequest : Cynorix.Communication.TransactionRequest
        where TResponse : Cynorix.Communication.TransactionResponse
    {
        public LockInfo(Guid id, Action lockLostCallback, IDeviceConnection<TRequest, TResponse> connection)
        {
            Id = id;
            LockLostCallback = lockLostCallback;
            Connection = connection;
        }

        public Guid Id { get; }
        public Action LockLostCallback { get; }
        public IDeviceConnection<TRequest, TResponse> Connection { get; }
    }
}
