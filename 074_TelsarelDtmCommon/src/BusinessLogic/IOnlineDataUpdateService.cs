/*
 * Controls online data updates. Parameters are registered for reading, stopping and pausing use
 * Begin/End asynchronous pairs, and starting and resuming are synchronous calls.
 */
using System;
using System.Collections.Generic;

namespace Telsarel.Dtm.Common.BusinessLogic
{
    public interface IOnlineDataUpdateService
    {
        IAsyncResult BeginStop(AsyncCallback callback, object state);

        void EndStop(IAsyncResult asyncResult);

        void RegisterParametersToUpdate(IList<string> parametersToRead);
        
        void Start();

        void Resume();

        IAsyncResult BeginPause(AsyncCallback callback);

        void EndPause(IAsyncResult ar);
    }
}
