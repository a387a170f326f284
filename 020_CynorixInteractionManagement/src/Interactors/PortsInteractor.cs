using System;
using Cynorix.Dtm.Network;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Interactors 
{
    /// <summary>
    /// Represents the interactor of type Fdt.Dtm.Ports
    /// </summary>
    internal class PortsInteractor : Interactor<IPorts>, IPorts

    {
# region IPorts Members

        /// <summary>
        /// Starts the GetPortInfo operation.
        /// </summary>
        /// <param name="callback">AsyncCallback will be called when operation is finished.</param>
        /// <param name="asyncState">User defined data.</param>
        /// <returns>An IAsyncResult for checking for the result and operation handling.</returns>
        public IAsyncResult BeginGetPortInfo (AsyncCallback callback, object asyncState) 
        {
            // This call has no progress reporting, so an explicitly typed null is passed for the
            // progress callback. Only the callback and state are forwarded.
            IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor (this, (ProgressCallback)null, callback, asyncState);
            asyncCallInteractor.BeginXyzA (WrappedObject.BeginGetPortInfo, callback, asyncState);
            return asyncCallInteractor;
        }

        /// <summary>
        /// Waits for asynchronous operation to finish.
        /// </summary>
        /// <param name="asyncResult">Check object for asynchronous operation.</param>
        /// <returns>Collection of port information.</returns>
        public PortInfo EndGetPortInfo(IAsyncResult asyncResult) 
        {
            // The call interactor is disposed only after EndXyz returns successfully. If EndXyz
            // throws, Dispose is not reached.
            IAsyncCallInteractor callInteractor = CheckAsyncResult (asyncResult);
            PortInfo returnValue = callInteractor.EndXyz (WrappedObject.EndGetPortInfo);
            callInteractor.Dispose ();
            return returnValue;
        }        
        # endregion
#region Interactor overrides

        /// <summary>
        /// This method is called before the interactor is finalized.
        /// Here the interactor must remove the previously added event handlers of the wrapped object.
        /// </summary>
        protected override void RemoveEventHandlers() 
        {
        }

        /// <summary>
        /// This method is called during the construction of the interactor.
        /// Here the interactor must add the required event handlers of the wrapped object.
        /// </summary>
        protected override void AddEventHandlers() 
        {
        }
        #endregion
    }
}
