/*
 * Answers UI request messages for synchronizing DTM and device data. DoProcessMessages walks the
 * requests in order, turns each into a response through ProcessRequest, and hands the whole list
 * to the operation context at the end. A request that throws yields an ErrorResponse carrying the
 * exception message instead of aborting the batch. Sync requests block while the device model
 * reads from or writes to the device, while initialize, summary and upload requests get fixed
 * responses.
 */
using System;
using System.Collections.Generic;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using SydaRio.DtmManager;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Messages;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// Base class for handling dtm ui messages that are specific to a dtm.
    /// </summary>
    public class SynchronizationUiMessageHandler : UiMessageHandlerBase
    {
        /// <summary>
        /// Created in the constructor with a null last argument, and used in this class only to
        /// pass on Unregister.
        /// </summary>
        private readonly OnlineUiMessageHandler _onlineUiMessageHandler;

        public SynchronizationUiMessageHandler(DeviceModelBase deviceModel,
                                               IDeviceCommunication deviceCommunication,
                                               IIdentificationDataService identificationDataService)
            : base(deviceModel,
                   default(Cynorix.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationExecutionType))
        {
            _onlineUiMessageHandler = new OnlineUiMessageHandler(
                deviceModel, deviceCommunication, identificationDataService, null);
        }

        /// <summary>Dos the process messages.</summary>
        /// <param name="dtmOperationContext">The DTM operation context.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="requestMessages">The request messages.</param>
        /// <param name="progressCallback">The progress callback.</param>
        /// <exception cref="System.ArgumentNullException">
        /// dtmOperationContext
        /// or
        /// requestMessages
        /// </exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "Exception handling is done at the receiver.")]
        public override void DoProcessMessages(ManualDtmOperation<IEnumerable<DtmResponseMessage>> dtmOperationContext,
                                               DtmOperationCancellationToken cancellationToken,
                                               IEnumerable<DtmRequestMessage> requestMessages,
                                               ProgressCallback<FdtList<DtmResponseMessage>> progressCallback)
        {
            if (dtmOperationContext == null)
            {
                throw new ArgumentNullException("dtmOperationContext");
            }

            if (requestMessages == null)
            {
                throw new ArgumentNullException("requestMessages");
            }

            var responses = new List<DtmResponseMessage>();
            foreach (DtmRequestMessage request in requestMessages)
            {
                // Checked before each request, so a cancellation stops the loop before the next
                // request is processed. Responses already built are then discarded, because
                // SetResult is never reached.
                if (cancellationToken.IsCancellationRequested)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                }
                
                // Catching every exception keeps the responses in step with the requests: each
                // processed request adds exactly one response at its own position, either its real
                // response or an ErrorResponse.
                try
                {
                    DtmResponseMessage response = ProcessRequest(request, progressCallback);
                    responses.Add(response);
                }
                catch (Exception exception)
                {
                    responses.Add(new ErrorResponse {ErrorDescription = exception.Message});
                }
            }

            // The lock on the device model's cancel sync object keeps the cancellation check and
            // SetResult together, so no other code holding that object's lock can run between
            // them. If cancellation was requested by this point, no result is set.
            lock (DeviceModel.UiMessageCancelSyncObj)
            {
                if (!cancellationToken.IsCancellationRequested)
                {
                    dtmOperationContext.SetResult(responses);
                }
            }
        }

        /// <summary>Unregisters the DTM from connected services.</summary>
        public override void Unregister()
        {
            _onlineUiMessageHandler.Unregister();
        }

        /// <summary>
        /// Called after a request message has been received by the <see cref="DoProcessMessages" /> method.
        /// </summary>
        /// <param name="request">The request message.</param>
        /// <param name="progressCallback">Progress callback method.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures",
            Justification = "Using design of dtmManager")]
        protected virtual DtmResponseMessage ProcessRequest(DtmRequestMessage request,
                                                            ProgressCallback<FdtList<DtmResponseMessage>>
                                                                progressCallback)
        {
            // handle requests
            if (request is InitializeDtmUiRequest)
            {
                return HandleInitializeDtmUiRequest();
            }
            if (request is GetSummaryStateRequest)
            {
                return HandleGetPageSummaryStateRequest();
            }
            if (request is InitializeUploadRequest)
            {
                return HandleInitializeUploadRequest();
            }
            var syncDtmAndDeviceDataRequest = request as SyncDtmAndDeviceDataRequest;
            if (syncDtmAndDeviceDataRequest != null)
            {
                return HandleSyncDtmAndDeviceDataRequest(syncDtmAndDeviceDataRequest);
            }

            // Any request not matched by the type checks above goes to the base class's handling
            // for unknown requests. Because ProcessRequest is virtual, a subclass can handle
            // further types and call this version for the rest.
            return HandleUnknownRequest(request);
        }

        private static InitializeUploadResponse HandleInitializeUploadRequest()
        {
            return new InitializeUploadResponse();
        }

        private static GetSummaryStateResponse HandleGetPageSummaryStateRequest()
        {
            // The summary state is always reported as Normal.
            return new GetSummaryStateResponse {SummaryState = ParameterState.Normal};
        }

        private static InitializeDtmUiResponse HandleInitializeDtmUiRequest()
        {
            // Empty strings, not null, fill the device name and both DTM-specific lines.
            return new InitializeDtmUiResponse
                       {
                           DeviceName = string.Empty, DtmSpecificLine1 = string.Empty, DtmSpecificLine2 = string.Empty
                       };
        }

        private SyncDtmAndDeviceDataResponse HandleSyncDtmAndDeviceDataRequest(
            SyncDtmAndDeviceDataRequest syncDtmAndDeviceDataRequest)
        {

            // DataSource.Device means the device is the source, so data is read from it. Any other
            // source value takes the write path below, so a request with DataSource.Device runs a
            // read and writes nothing.
            if (syncDtmAndDeviceDataRequest.DataSource == DataSource.Device)
            {
                // Calling Begin and then End at once makes this block until the read finishes. The
                // progress and completion callbacks are empty because completion is awaited right
                // here, and the response carries no data.
                IAsyncResult dataFromDevice = DeviceModel.OnlineOperations.BeginReadDataFromDevice(
                    (info, state) => { }, ar => { }, null);
                DeviceModel.OnlineOperations.EndReadDataFromDevice(dataFromDevice);
                return new SyncDtmAndDeviceDataResponse();

            }

            // Writes the DTM's data to the device, blocking in the same way as the read path.
            IAsyncResult dataToDevice = DeviceModel.OnlineOperations.BeginWriteDataToDevice(
                (info, state) => { }, ar => { }, null);
            DeviceModel.OnlineOperations.EndWriteDataToDevice(dataToDevice);
            return new SyncDtmAndDeviceDataResponse();
        }
    }
}
