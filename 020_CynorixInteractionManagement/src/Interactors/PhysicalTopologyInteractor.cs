using System;
using Cynorix.Dtm;
using Fdt.Frame;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Interactors 
{
    /// <summary>
    /// Represents the interactor of type Fdt.Frame.PhysicalTopology
    /// </summary>
    internal class PhysicalTopologyInteractor : Interactor<IPhysicalTopology>, IPhysicalTopology

    {
        # region IPhysicalTopology Members


        /// <summary>
        /// Starts the AddConnection operation.
        /// </summary>
        /// <param name="newConnection">Which connection should be added.</param>
        /// <param name="callback">AsyncCallback will be called when operation is finished.</param>
        /// <param name="asyncState">User defined data.</param>
        /// <returns>An IAsyncResult for checking for the result and operation handling.</returns>
        public IAsyncResult BeginAddConnection (Connection newConnection, AsyncCallback callback, object asyncState) 
        {
            // This interface has no progress reporting, so an explicitly typed null is passed for
            // the progress callback. The cast selects the overload that takes a ProgressCallback.
            IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor (this, (ProgressCallback)null, callback, asyncState);
            asyncCallInteractor.BeginXyzA (WrappedObject.BeginAddConnection, newConnection, callback, asyncState);
            return asyncCallInteractor;
        }                      

        /// <summary>
        /// Waits for asynchronous operation to finish.
        /// </summary>
        /// <param name="asyncResult">Check object for asynchronous operation.</param>
        public void EndAddConnection(IAsyncResult asyncResult) 
        {
            // End must receive the IAsyncResult returned by the matching Begin call. The call
            // interactor is disposed after a successful End, so calling End a second time with the
            // same result is not supported.
            IAsyncCallInteractor callInteractor = CheckAsyncResult (asyncResult);
            callInteractor.EndXyz (WrappedObject.EndAddConnection);
            callInteractor.Dispose ();
        }

        /// <summary>
        /// Starts the MoveConnection operation.
        /// </summary>
        /// <param name="oldConnection">Connection for which the position should be changed.</param>
        /// <param name="newConnection">New position.</param>
        /// <param name="callback">AsyncCallback will be called when operation is finished.</param>
        /// <param name="asyncState">User defined data.</param>
        /// <returns>An IAsyncResult for checking for the result and operation handling.</returns>
        public IAsyncResult BeginMoveConnection (Connection oldConnection, Connection newConnection, AsyncCallback callback, object asyncState) 
        {
            // Both the old and the new connection are forwarded unchanged. This layer does not
            // check them against each other.
            IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor (this, (ProgressCallback)null, callback, asyncState);
            asyncCallInteractor.BeginXyzA (WrappedObject.BeginMoveConnection, oldConnection, newConnection, callback, asyncState);
            return asyncCallInteractor;
        }                      

        /// <summary>
        /// Waits for asynchronous operation to finish.
        /// </summary>
        /// <param name="asyncResult">Check object for asynchronous operation.</param>
        public void EndMoveConnection(IAsyncResult asyncResult) 
        {
            IAsyncCallInteractor callInteractor = CheckAsyncResult (asyncResult);
            callInteractor.EndXyz (WrappedObject.EndMoveConnection);
            callInteractor.Dispose ();
        }

        /// <summary>
        /// Starts the RemoveConnection operation.
        /// </summary>
        /// <param name="oldConnection">Which connection should be removed?</param>
        /// <param name="callback">AsyncCallback will be called when operation is finished.</param>
        /// <param name="asyncState">User defined data.</param>
        /// <returns>An IAsyncResult for checking for the result and operation handling.</returns>
        public IAsyncResult BeginRemoveConnection (Connection oldConnection, AsyncCallback callback, object asyncState) 
        {
            IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor (this, (ProgressCallback)null, callback, asyncState);
            asyncCallInteractor.BeginXyzA (WrappedObject.BeginRemoveConnection, oldConnection, callback, asyncState);
            return asyncCallInteractor;
        }                      

        /// <summary>
        /// Waits for asynchronous operation to finish.
        /// </summary>
        /// <param name="asyncResult">Check object for asynchronous operation.</param>
        public void EndRemoveConnection(IAsyncResult asyncResult) 
        {
            IAsyncCallInteractor callInteractor = CheckAsyncResult (asyncResult);
            callInteractor.EndXyz (WrappedObject.EndRemoveConnection);
            callInteractor.Dispose ();
        }

        /// <summary>
        /// Starts the GetConnections operation.
        /// </summary>
        /// <param name="device">Request a list of connections for this device.</param>
        /// <param name="callback">AsyncCallback will be called when operation is finished.</param>
        /// <param name="asyncState">User defined data.</param>
        /// <returns>An IAsyncResult for checking for the result and operation handling.</returns>
        public IAsyncResult BeginGetConnections (TopologyNode device, AsyncCallback callback, object asyncState) 
        {
            // The device argument is passed through as is. Any filtering of connections by device
            // happens in the wrapped object.
            IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor (this, (ProgressCallback)null, callback, asyncState);
            asyncCallInteractor.BeginXyzA (WrappedObject.BeginGetConnections, device, callback, asyncState);
            return asyncCallInteractor;
        }                      

        /// <summary>
        /// Waits for asynchronous operation to finish.
        /// </summary>
        /// <param name="asyncResult">Check object for asynchronous operation.</param>
        /// <returns>Return a list with connections.</returns>
        public FdtList<Connection> EndGetConnections(IAsyncResult asyncResult) 
        {
            // The list is read from EndXyz before the call interactor is disposed, so the result
            // is still available after disposal.
            IAsyncCallInteractor callInteractor = CheckAsyncResult (asyncResult);
            FdtList<Connection> returnValue = callInteractor.EndXyz (WrappedObject.EndGetConnections);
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
