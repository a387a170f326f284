using System;
using Cynorix.Dtm;
using Cynorix.Dtm.Network;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Interactors 
{
    /// <summary>
    /// Represents the interactor of type Fdt.Dtm.NetworkInfoValidation
    /// </summary>
    internal class NetworkInfoValidationInteractor : Interactor<INetworkInfoValidation>, INetworkInfoValidation

    {
# region INetworkInfoValidation Members

        /// <summary>
        /// Start validating network configuration data.
        /// </summary>
        /// <param name="networkInfo">Network information.</param>
        /// <param name="progress">Progress event handler, to be used for progress reporting.</param>
        /// <param name="callback">Should be set to 'null' as this call is interrupt capable.</param>
        /// <param name="asyncState">Should be set to 'null' as this call is interrupt capable.</param>
        /// <returns>Data for tracking an asynchronous call.</returns>
        public IAsyncResult BeginValidateNetworkInfo(NetworkDataInfo networkInfo, ProgressCallback progress, AsyncCallback callback, object asyncState) 
        {
            // The async call interactor is itself the IAsyncResult handed back to the caller. The
            // later Cancel and End calls must pass that same object back, because CheckAsyncResult
            // resolves the call through it.
            IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            // The progress, callback and state are forwarded both to the call interactor and to
            // the wrapped Begin method.
            asyncCallInteractor.BeginXyzPa (WrappedObject.BeginValidateNetworkInfo, networkInfo, progress, callback, asyncState);
            return asyncCallInteractor;
        }

        /// <summary>
        /// An asynchronous call can be cancelled with this method.
        /// </summary>
        /// <param name="asyncResult">Data for tracking an asynchronous call.</param>
        public void CancelValidateNetworkInfo(IAsyncResult asyncResult) 
        {
            // Cancelling does not dispose the call interactor. The caller still has to call End to
            // release it.
            CheckAsyncResult (asyncResult).CancelXyz (WrappedObject.CancelValidateNetworkInfo);
        }

        /// <summary>
        /// Finishes an asynchronous call.
        /// </summary>
        /// <param name="asyncResult">Data for tracking an asynchronous call.</param>
        /// <returns>Returns a bool indicating if the validation was successfull.</returns>
        public bool EndValidateNetworkInfo(IAsyncResult asyncResult) 
        {
            // The call interactor is disposed only after EndXyz returns. If the wrapped End method
            // throws, Dispose is skipped and the exception propagates.
            IAsyncCallInteractor callInteractor = CheckAsyncResult (asyncResult);
            bool returnValue = callInteractor.EndXyz (WrappedObject.EndValidateNetworkInfo);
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
