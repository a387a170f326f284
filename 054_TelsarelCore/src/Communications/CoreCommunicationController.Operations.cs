/*
 * Declares the connect, disconnect, abort, read, write and status work that a concrete
 * communication controller must supply. It wraps the read, write and status work as
 * Begin/Cancel/End DTM operations. Each Begin method passes a lambda to
 * DtmOperationController.Execute, asking for asynchronous execution on a background thread, and
 * returns the IAsyncResult it gets back. The matching Cancel and End methods take that same
 * IAsyncResult and pass it to DtmOperation.
 */
using System;
using System.Threading.Tasks;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Shared;

namespace Telsarel.Core.Communications
{
    /// <summary>
    /// The device operations of a communication DTM: what it connects, reads and writes is up to the
    /// derived controller; upload, download and status run those as DTM operations.
    /// </summary>
    public abstract partial class CoreCommunicationController
    {
        public abstract Task<ConnectResponse> Connect(ConnectMode onlineConnectMode);

        public abstract Task<DisconnectResponse> Disconnect();

        public abstract AbortMessage GetAbortMessage(Guid communicationRef);

        /// <summary>
        /// frameInvoked is true when this is called through BeginReadDataFromDevice below.
        /// </summary>
        public abstract void ReadDataFromDevice(ICoreParameterDataIdValue parameterData, bool frameInvoked, ProgressCallback progress);

        public abstract void WriteDataToDevice(ICoreParameterDataIdValue parameterData, bool frameInvoked, ProgressCallback progress);

        public abstract DeviceStatus ReadDeviceStatus();

        /// <summary>
        /// asyncState doubles as the parameter set. When it is an ICoreParameterDataIdValue, only
        /// those parameters are read. When it is null or any other object, every readable parameter
        /// from the device model's data is read.
        /// </summary>
        public IAsyncResult BeginReadDataFromDevice(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return DtmOperationController.Execute((context, token) =>
                    ReadDataFromDevice(asyncState as ICoreParameterDataIdValue ?? CoreDeviceModel.CoreData.GetParameterDataIdAndValues(Filter.ReadableOnly), true, progress),
                callback, asyncState, DtmOperationExecutionType.Asynchronous, DtmOperationThreadType.BackgroundThread,
                "BeginReadDataFromDevice", "BeginReadDataFromDevice");
        }

        /// <summary>
        /// Both Cancel and End expect the IAsyncResult returned by the matching Begin call.
        /// </summary>
        public void CancelReadDataFromDevice(IAsyncResult asyncResult) => DtmOperation.Cancel(asyncResult);

        public void EndReadDataFromDevice(IAsyncResult asyncResult) => DtmOperation.End(asyncResult);

        /// <summary>
        /// Follows the same rule as the read, using Filter.WritableOnly when the state is not a
        /// parameter set. frameInvoked is again true.
        /// </summary>
        public IAsyncResult BeginWriteDataToDevice(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return DtmOperationController.Execute((context, token) =>
                    WriteDataToDevice(asyncState as ICoreParameterDataIdValue ?? CoreDeviceModel.CoreData.GetParameterDataIdAndValues(Filter.WritableOnly), true, progress),
                callback, asyncState, DtmOperationExecutionType.Asynchronous, DtmOperationThreadType.BackgroundThread,
                "BeginWriteDataToDevice", "BeginWriteDataToDevice");
        }

        public void CancelWriteDataToDevice(IAsyncResult asyncResult) => DtmOperation.Cancel(asyncResult);

        public void EndWriteDataToDevice(IAsyncResult asyncResult) => DtmOperation.End(asyncResult);

        /// <summary>
        /// asyncState is only handed on and does not choose what is read. The lambda returns the
        /// status, and EndReadDeviceStatus takes it back through
        /// DtmOperation&lt;DeviceStatus&gt;.End.
        /// </summary>
        public IAsyncResult BeginReadDeviceStatus(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return DtmOperationController.Execute((context, token) => ReadDeviceStatus(), callback, asyncState,
                DtmOperationExecutionType.Asynchronous, DtmOperationThreadType.BackgroundThread,
                "BeginReadDeviceStatus", "BeginReadDeviceStatus");
        }

        public DeviceStatus EndReadDeviceStatus(IAsyncResult asyncResult) => DtmOperation<DeviceStatus>.End(asyncResult);
    }
}
