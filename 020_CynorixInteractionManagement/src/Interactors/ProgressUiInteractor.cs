using System;
using Fdt.Frame.Ui;
using Fdt;

namespace Cynorix.InteractionManagement.Interactors 
{
    /// <summary>
    /// Represents the interactor of type Fdt.Dtm.ProgressUi
    /// </summary>
    internal class ProgressUiInteractor : Interactor<IProgressUi>, IProgressUi, IDisposable

    {

# region IProgressUi Members

        public void UpdateProgress (ProgressInfo progressInfo) 
        {
            // Each update creates a new synchronous call interactor and routes the call through
            // the infrastructure, instead of calling the wrapped object directly.
            InfrastructureService.CreateSynchronousCallInteractor (this).MethodCall (WrappedObject.UpdateProgress, progressInfo);
        }

        public void Dispose() 
        {
            // The wrapped object is cast to IDisposable when the call is made. The cast throws
            // InvalidCastException if the wrapped object does not implement it.
            InfrastructureService.CreateSynchronousCallInteractor (this).MethodCall (((IDisposable)WrappedObject).Dispose);
        }
#endregion
#region Interactor overrides

        /// <summary>
        /// This method is called during the construction of the interactor.
        /// Here the interactor must add the required event handlers of the wrapped object.
        /// </summary>
        protected override void AddEventHandlers() 
        {
        }

        /// <summary>
        /// This method is called before the interactor is finalized.
        /// Here the interactor must remove the previously added event handlers of the wrapped object.
        /// </summary>
        protected override void RemoveEventHandlers() 
        {
        }
        #endregion
    }
}
