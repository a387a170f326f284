using System;
using Cynorix.Dtm.ProcessImage;
using Fdt.Frame;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Interactors 
{
    /// <summary>
    /// Represents the interactor of type Fdt.Frame.ProcessImageValidation
    /// </summary>
    internal class ProcessImageValidationInteractor : Interactor<IProcessImageValidation>, IProcessImageValidation

    {
# region IProcessImageValidation Members

        /// <summary>
        /// Start validating process data
        /// </summary>
        /// <param name="processImageInfo">process data to validate.</param>
        /// <param name="progress">Progress event handler, to be used for progress reporting.</param>
        /// <param name="callback">Should be set to 'null' as this call is interrupt capable.</param>
        /// <param name="asyncState">Should be set to 'null' as this call is interrupt capable.</param>
        /// <returns>Data for tracking an asynchronous call.</returns>
        public IAsyncResult BeginValidateProcessImage(ProcessImageInfo processImageInfo, ProgressCallback progress, AsyncCallback callback, object asyncState) 
        {
            // The same progress callback is given both to the call interactor and to the wrapped
            // Begin method. The returned call interactor must be passed back to Cancel and End.
            IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            asyncCallInteractor.BeginXyzPa(WrappedObject.BeginValidateProcessImage, processImageInfo, progress, callback, asyncState);
            return asyncCallInteractor;
        }

        /// <summary>
        /// An asynchronous call can be cancelled with this method.
        /// </summary>
        /// <param name="asyncResult">Data for tracking an asynchronous call.</param>
        public void CancelValidateProcessImage(IAsyncResult asyncResult) 
        {
            // Cancelling does not dispose the call interactor. EndValidateProcessImage is still
            // needed to release it.
            CheckAsyncResult (asyncResult).CancelXyz (WrappedObject.CancelValidateProcessImage);
        }

        /// <summary>
        /// Finishes an asynchronous call.
        /// </summary>
        /// <param name="asyncResult">Data for tracking an asynchronous call.</param>
        public bool EndValidateProcessImage(IAsyncResult asyncResult) 
        {
            // The validation result is read before the call interactor is disposed. If the wrapped
            // End method throws, Dispose is skipped.
            IAsyncCallInteractor callInteractor = CheckAsyncResult (asyncResult);
            bool returnValue = callInteractor.EndXyz (WrappedObject.EndValidateProcessImage);
            callInteractor.Dispose ();
            return returnValue;
        }
        # endregion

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
