/*
 * Registers parameter ids for cyclic updates, returning a disposable handle, and pauses or resumes
 * updates.
 */
using System;
using System.Collections.Generic;

namespace Telsarel.Dtm.Common.BusinessLogic
{
    public interface ICyclicUpdatesController
    {
        IDisposable RegisterForUpdates(IList<string> parameterIds);

        void PauseUpdates();

        void ResumeUpdates();
    }
}
