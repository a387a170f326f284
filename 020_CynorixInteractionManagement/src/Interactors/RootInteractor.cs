using System;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Interactor for a WrappedObject that can be created by the CreateWrappedObject method.
    /// </summary>
    internal abstract class RootInteractor<T> : Interactor<T>, IDisposable where T : class
    {
        /// <summary>
        /// This flag makes a second explicit Dispose call do nothing, so the reference counter is
        /// decremented only once.
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// Releases the Invoke Job Handler.
        /// </summary>
        private void ReleaseInvokeJobHandler ()
        {
            InfrastructureService.InvokeJobHandler.DecrementReferenceCounter();
        }

        #region IDisposable implementation
        void IDisposable.Dispose ()
        {
            if (!_disposed)
            {
                try
                {
                    // Cleanup in a derived class may throw. The finally block still releases the
                    // job handler, terminates the interactor and marks it disposed.
                    Dispose ();
                }
                finally
                {
                    // Each root interactor holds one reference on the shared invoke job handler,
                    // and that reference is released here.
                    ReleaseInvokeJobHandler();
                    Terminate();
                    _disposed = true;
                }
            }
        }

        /// <summary>
        /// Derived classes can overwrite the method that is called by the IDisposable interface.
        /// </summary>
        protected virtual void Dispose () 
        {
        }

        #endregion
    }
}
