using System;

namespace Telsarel.Dtm.Common.BusinessLogic
{
    /// <summary>
    /// This interface handles with the online updates of the device when the device communication is active.
    /// </summary>
    [Obsolete("use async instead")]
    public interface IOnlineDataUpdateService
    {
        void Start();

        /// <summary>
        /// Asynchronous programming model pair: pass the IAsyncResult returned by BeginStop to
        /// EndStop.
        /// </summary>
        IAsyncResult BeginStop(AsyncCallback callback, object state);
        void EndStop(IAsyncResult asyncResult);
    }
}
