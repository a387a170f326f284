using System;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;

namespace SydaRio.DtmManager.Communication
{
    /// <summary>
    /// Provides the communication interface to a device.
    /// </summary>
    public interface ICommunicationProvider : IDisposable
    {
        /// <summary>
        /// Initializes an asynchronous communication to the device.
        /// </summary>
        /// <param name="callback">The callback delegate.</param>
        /// <param name="asyncState">An object containing state information for this request.</param>
        /// <returns></returns>
        IAsyncResult BeginGetConnection(AsyncCallback callback, object asyncState);

        /// <summary>
        /// Initializes an asynchronous communication to the device.
        /// </summary>
        /// <param name="callback">The callback delegate.</param>
        /// <param name="progressCallback">The progress callback delegate.</param>
        /// <param name="asyncState">An object containing state information for this request.</param>
        IAsyncResult BeginGetConnection(AsyncCallback callback, ProgressCallback progressCallback, object asyncState);

        /// <summary>
        /// Completes an asynchronous communication to the communication device.
        /// </summary>
        /// <param name="asyncResult">An IAsyncResult that stores state information and any user defined data for this connect.</param>
        /// <returns>Returns the guid of the communication reference.</returns>
        Guid EndGetConnection(IAsyncResult asyncResult);

        /// <summary>
        /// The user matching the IAsyncResult canceled this communication request.
        /// </summary>
        /// <param name="asyncResult"></param>
        void CancelGetConnection(IAsyncResult asyncResult);

        /// <summary>
        /// Asynchronously closes communication with this object's communication device when
        /// all pending communications have completed.
        /// </summary>
        /// <param name="communicationReference">The DTM communication reference object</param>
        /// <param name="callback">The asynchronous callback method or lambda expression</param>
        /// <returns>An object that identifies the asynchronous close communication operation</returns>
        ManualDtmOperation BeginCloseConnection(Guid communicationReference, AsyncCallback callback);

        /// <summary>
        /// Completes the asynchronous close communication request.
        /// </summary>
        /// <param name="asyncResult">An IAsyncResult that stores state information and any user defined data for this close.</param>
        void EndCloseConnection(IAsyncResult asyncResult);

        /// <summary>
        /// Initiates the processing of a communication request for the specified list of transactions.
        /// </summary>
        /// <param name="request">The list of transactions.</param>
        /// <param name="communicationReference">The communication reference.</param>
        /// <param name="callback">An optional asynchronous callback, to be called when the communication call is complete, can be null</param>
        /// <param name="asyncState">state object.</param>
        /// <returns>An IAsyncResult that references the asynchronous communication request.</returns>
        IAsyncResult BeginCommunicationRequest(FdtList<TransactionRequest> request, Guid communicationReference, ProgressCallback<FdtList<TransactionResponse>> progress , AsyncCallback callback, object asyncState);

        /// <summary>
        /// Ends a pending asynchronous communication.
        /// </summary>
        /// <param name="asyncResult">An IAsyncResult that stores state information and any user defined data for this asynchronous communication.</param>
        /// <returns>An FdtList containing transactions.</returns>
        FdtList<TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult);

        /// <summary>
        /// Cancel pending communication.
        /// </summary>
        /// <param name="asyncResult">The async result info.</param>
        void CancelCommunicationRequest(IAsyncResult asyncResult);

        /// <summary>
        /// Determines whether the DTM communication channel is online or not
        /// </summary>
        /// <returns>true is online, otherwise offline</returns>
        bool IsDtmOnline();

        /// <summary>
        /// Releases a communication object instance.  .NET releases instances through the garbage collector, but
        /// this object maintains communication connections for other device user interface component requests.
        /// </summary>
        void Release();
    }

}
