using System;

namespace Telsarel.Dtm.Common.BusinessLogic
{
    /// <summary>
    /// This interface is used to manage the execution of components that trigger cyclic requests.
    /// </summary>
    public interface ICyclicUpdatesController
    {
        /// <summary>
        /// Used to suspend the execution of background sync services until registration disposed.
        /// While registration is active the background execution is disabled, multiple components can register.
        /// </summary>
        /// <returns>a disposable registration service, to abort the registration</returns>
        IDisposable RegisterForUpdates();

        /// <summary>Stops the cyclic updates for a while.</summary>
        void PauseUpdates();

        /// <summary>Restarts the cyclic updates after <see cref="PauseUpdates"/>.</summary>
        void ResumeUpdates();
    }
}
