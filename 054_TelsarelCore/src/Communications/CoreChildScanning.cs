using System;

using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Exceptions;

using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.Communications
{
    /// <summary>
    /// This class implements IChildScanning for the child device scanning.
    /// </summary>
    public abstract class CoreChildScanning : IChildScanning
    {
        #region Constructors

        /// <summary>
        /// Protected constructor for the CoreChildScanning class to be used by implementing classes
        /// that have their ischildscanning-interface implemented.
        /// </summary>
        /// <param name="coreDeviceModel"></param>
        protected CoreChildScanning(ICoreDeviceModel coreDeviceModel)
        {
            // Not checked for null; every later call reaches the DTM component through this model.
            CoreDeviceModel = coreDeviceModel;
		}

        #endregion Constructors

        #region Fields

        /// <summary>
        ///     The coreLogger is used to log events and messages to file target for easier error tracking and bug fixing
        /// </summary>
        private static readonly ICoreLogger Logger = LogManager<CoreChildScanning>.GetLogger();

        #endregion Fields

        #region Protected Methods

        /// <summary>
        /// Performs the scan.
        /// </summary>
        /// <param name="channelId"></param>
        /// <param name="request"></param>
        /// <param name="progress"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        protected abstract FdtList<DeviceScanInfo> Scan(string channelId, ScanRequest request, ProgressCallback<FdtList<DeviceScanInfo>> progress, DtmOperationCancellationToken cancellationToken);

        #endregion Protected Methods

        #region Protected Properties

        /// <summary>
        /// Provides the <see cref="ICoreDeviceModel"/>.
        /// </summary>
        protected ICoreDeviceModel CoreDeviceModel { get; set; }

        /// <summary>
        ///     The dtm operation controller.  It provides support for asynchronous execution of commands.
        /// </summary>
        protected IDtmOperationController DtmOperationController
        {
            // Read from the model on every access, so a replaced DtmComponent is picked up without
            // caching.
            get { return CoreDeviceModel.DtmComponent.DtmOperation; }
        }

        #endregion Protected Properties

        #region IChildScanning

        /// <summary>
        ///     This is called while scanning the parent device for all sub-devices connected to it.
        /// </summary>
        /// <param name="channelId"></param>
        /// <param name="request"></param>
        /// <param name="progress"></param>
        /// <param name="callback"></param>
        /// <param name="asyncState"></param>
        /// <returns>A reference to the asynchronous execution.</returns>
        public IAsyncResult BeginScanRequest(string channelId, ScanRequest request, ProgressCallback<FdtList<DeviceScanInfo>> progress, AsyncCallback callback, object asyncState)
        {
            // Runs the scan on a background thread; the sharing mode and channelId key let
            // concurrent scans of the same channel share one operation instead of starting a
            // second.
            return DtmOperationController.Execute(
                (context, token) =>
                {
                    // Any exception is logged here and rethrown, so EndScanRequest still surfaces
                    // it to the caller.
                    try
                    {
                        // make sure the communication channel can connect to the parent device                    
                        if (CoreDeviceModel.DtmComponent.ParentCommunicationChannel == null ||
                            ((ICoreDeviceCommunication)CoreDeviceModel.CommunicationController).WaitForConnectSignal(10000) == false)
                        {
                            // Thrown when there is no parent channel or the connect signal was not
                            // set within 10000 ms (10 s); scanning an offline device is refused
                            // rather than attempted.
                            throw new FdtConnectRefusedException("Could not connect");
                        }

                        // Runs only after the connection is established; the operation's token is
                        // passed so CancelScanRequest can stop a derived scan.
                        return Scan(channelId, request, progress, token);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        throw;
                    }
                }, callback, asyncState, DtmOperationExecutionType.ThreadingWithSingletonOperationSharing, DtmOperationThreadType.BackgroundThread, channelId);
        }

        /// <summary>
        ///     Indicates to cancel the execution.
        /// </summary>
        /// <param name="asyncResult">A reference to the asynchronous execution.</param>
        public void CancelScanRequest(IAsyncResult asyncResult)
        {
            // Cancels through the framework's operation, so the token given to Scan is the one
            // that gets signalled.
            DtmOperation.Cancel(asyncResult);
        }

        /// <summary>
        ///     Indicates to wait until the background operation is completed.
        /// </summary>
        /// <param name="asyncResult">A reference to the asynchronous execution.</param>
        /// <returns>The result of the scan.</returns>
        public FdtList<DeviceScanInfo> EndScanRequest(IAsyncResult asyncResult)
        {
            // Blocks until the scan finishes and rethrows any exception raised inside the
            // operation.
            return DtmOperation<FdtList<DeviceScanInfo>>.End(asyncResult);
        }

        #endregion IChildScanning
    }
}
