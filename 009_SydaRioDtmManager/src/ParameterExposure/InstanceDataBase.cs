/*
 * Exposes a device's instance data through Begin, Cancel and End calls for data info, reads and
 * writes, while subclasses supply the actual work through three abstract methods. Each Begin call
 * wraps its abstract method in a ManualDtmOperation, starts it on the device model's DtmOperation
 * service with the execution type given at construction, and returns that operation as the
 * IAsyncResult. The matching Cancel and End calls cast the handle back, then cancel it or fetch
 * its result. The class also raises change events with the device's system tag as the first
 * argument.
 */
using System;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.DataAccess;

namespace SydaRio.DtmManager.ParameterExposure
{
    public abstract class InstanceDataBase : IInstanceData
    {
        /// <summary>
        /// Supplies the DtmOperation service that starts every operation and the DtmSystemTag
        /// passed to each event handler.
        /// </summary>
        private readonly FdtIntegration.DeviceModelBase _deviceModel;
        /// <summary>
        /// Passed unchanged to every Start call, so data-info, read and write operations of one
        /// instance all run under the same execution type.
        /// </summary>
        private readonly DtmOperationExecutionType _operationExecutionType;

        protected InstanceDataBase(FdtIntegration.DeviceModelBase deviceModel, DtmOperationExecutionType operationExecutionType)
        {
            _deviceModel = deviceModel;
            _operationExecutionType = operationExecutionType;
        }

        protected FdtIntegration.DeviceModelBase DeviceModel
        {
            get { return _deviceModel; }
        }

        /// <summary>
        /// Read afresh on each access through ModifiedInDtm; this class keeps no copy of it.
        /// </summary>
        protected abstract ModificationInDtm CurrentStateOfInstanceData { get; }

        /// <summary>
        /// Runs when the operation started by BeginGetDataInfo executes, receiving that operation,
        /// its cancellation token and the caller's progress callback.
        /// </summary>
        protected abstract void ProvideDataInfo(ManualDtmOperation<DataInfo> operation, DtmOperationCancellationToken token, Fdt.ProgressCallback progressCallback);

        /// <summary>
        /// Runs when the operation started by BeginRead executes, with the same request list object
        /// and progress callback that were passed to BeginRead.
        /// </summary>
        protected abstract void Read(ManualDtmOperation<Fdt.FdtList<ResponseInfo>> operation, DtmOperationCancellationToken token, Fdt.FdtList<ReadRequest> readRequests, Fdt.ProgressCallback<Fdt.FdtList<ResponseInfo>> progressCallback);

        /// <summary>
        /// Runs when the operation started by BeginWrite executes, with the same request list
        /// object and progress callback that were passed to BeginWrite.
        /// </summary>
        protected abstract void Write(ManualDtmOperation<Fdt.FdtList<ResponseInfo>> operation, DtmOperationCancellationToken token, Fdt.FdtList<WriteRequest> writeRequests, Fdt.ProgressCallback<Fdt.FdtList<ResponseInfo>> progressCallback);
        
        #region IInstanceData Members

        /// <summary>
        /// The delegate captures progress and only calls ProvideDataInfo once the DtmOperation
        /// service runs the operation. The returned operation is the handle that CancelGetDataInfo
        /// and EndGetDataInfo expect.
        /// </summary>
        public IAsyncResult BeginGetDataInfo(Fdt.ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            var operation = new ManualDtmOperation<DataInfo>("GetDataInfo",
                                                             delegate(ManualDtmOperation<DataInfo> manualOperation, DtmOperationCancellationToken token)
                                                                 {
                                                                     ProvideDataInfo(manualOperation, token, progress);
                                                                 },
                                                             callback,
                                                             asyncState);
            
            _deviceModel.DtmComponent.DtmOperation.Start(operation, _operationExecutionType);
            return operation;
        }

        public void CancelGetDataInfo(IAsyncResult asyncResult)
        {
            // Only a handle created by BeginGetDataInfo passes this cast; any other IAsyncResult,
            // or null, ends in ArgumentException.
            ManualDtmOperation<DataInfo> operation = asyncResult as ManualDtmOperation<DataInfo>;
            if(operation == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }

            operation.Cancel();
        }

        public DataInfo EndGetDataInfo(IAsyncResult asyncResult)
        {
            ManualDtmOperation<DataInfo> operation = asyncResult as ManualDtmOperation<DataInfo>;
            if (operation == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }

            // Hands back whatever GetResult yields for the operation that ProvideDataInfo worked
            // on.
            return operation.GetResult();
        }

        /// <summary>
        /// The delegate captures readRequests and passes it to Read only when the operation runs,
        /// so Read sees the list object as it is at that time.
        /// </summary>
        public IAsyncResult BeginRead(Fdt.FdtList<ReadRequest> readRequests, Fdt.ProgressCallback<Fdt.FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            var operation = new ManualDtmOperation<Fdt.FdtList<ResponseInfo>>("Read",
                                                             delegate(ManualDtmOperation<Fdt.FdtList<ResponseInfo>> manualOperation, DtmOperationCancellationToken token)
                                                             {
                                                                 Read(manualOperation, token, readRequests, progress);
                                                             },
                                                             callback,
                                                             asyncState);
            _deviceModel.DtmComponent.DtmOperation.Start(operation, _operationExecutionType);
            return operation;
        }

        public void CancelRead(IAsyncResult asyncResult)
        {
            // Read and write operations share this result type, so the cast also accepts a handle
            // from BeginWrite; callers must pass the handle returned by BeginRead.
            ManualDtmOperation<Fdt.FdtList<ResponseInfo>> operation = asyncResult as ManualDtmOperation<Fdt.FdtList<ResponseInfo>>;
            if (operation == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }

            operation.Cancel();
        }

        public Fdt.FdtList<ResponseInfo> EndRead(IAsyncResult asyncResult)
        {
            ManualDtmOperation<Fdt.FdtList<ResponseInfo>> operation = asyncResult as ManualDtmOperation<Fdt.FdtList<ResponseInfo>>;
            if (operation == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }

            return operation.GetResult();
        }

        /// <summary>
        /// The delegate captures writeRequests and progress and passes them to Write only when the
        /// DtmOperation service runs the operation.
        /// </summary>
        public IAsyncResult BeginWrite(Fdt.FdtList<WriteRequest> writeRequests, Fdt.ProgressCallback<Fdt.FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            var operation = new ManualDtmOperation<Fdt.FdtList<ResponseInfo>>("Write",
                                                 delegate(ManualDtmOperation<Fdt.FdtList<ResponseInfo>> manualOperation, DtmOperationCancellationToken token)
                                                 {
                                                     Write(manualOperation, token, writeRequests, progress);
                                                 },
                                                 callback,
                                                 asyncState);
            _deviceModel.DtmComponent.DtmOperation.Start(operation, _operationExecutionType);
            return operation;
        }

        public void CancelWrite(IAsyncResult asyncResult)
        {
            // The cast also accepts a handle from BeginRead, because both operations use the same
            // result type.
            ManualDtmOperation<Fdt.FdtList<ResponseInfo>> operation = asyncResult as ManualDtmOperation<Fdt.FdtList<ResponseInfo>>;
            if (operation == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }

            operation.Cancel();
        }

        public Fdt.FdtList<ResponseInfo> EndWrite(IAsyncResult asyncResult)
        {
            ManualDtmOperation<Fdt.FdtList<ResponseInfo>> operation = asyncResult as ManualDtmOperation<Fdt.FdtList<ResponseInfo>>;
            if (operation == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }

            return operation.GetResult();
        }

        public event DataInfoChangedEventHandler DataInfoChanged;

        /// <summary>
        /// Copying the handler to a local first means an unsubscribe between the null check and the
        /// call cannot leave it null. Subscribers get the DtmSystemTag as the first argument.
        /// </summary>
        public void OnDataInfoChanged(Fdt.FdtList<Fdt.IdReference> changedAccessBiledata)
        {
            DataInfoChangedEventHandler handler = DataInfoChanged;
            if (handler != null)
            {
                handler(_deviceModel.DtmComponent.RuntimeInformation.DtmSystemTag, changedAccessBiledata);
            }
        }

        public ModificationInDtm ModifiedInDtm
        {
            get { return CurrentStateOfInstanceData; }
        }

        public event ModifiedInDtmChangedEventHandler ModifiedInDtmChanged;

        /// <summary>
        /// Follows the same copy-then-invoke pattern as OnDataInfoChanged, with the same
        /// DtmSystemTag as the first argument.
        /// </summary>
        public void OnModifiedInDtmChanged(bool modifiedInDtm)
        {
            ModifiedInDtmChangedEventHandler handler = ModifiedInDtmChanged;
            if (handler != null)
            {
                handler(_deviceModel.DtmComponent.RuntimeInformation.DtmSystemTag, modifiedInDtm);
            }
        }

        /// <summary>
        /// Uses the DataInfoChanged delegate type, so a handler written for data-info changes can
        /// also subscribe to value changes.
        /// </summary>
        public event DataInfoChangedEventHandler DataValueChanged;

        /// <summary>
        /// Follows the same copy-then-invoke pattern, passing the changed references on unchanged.
        /// </summary>
        public void OnDataValueChanged(Fdt.FdtList<Fdt.IdReference> changedAccessBiledata)
        {
            DataInfoChangedEventHandler handler = DataValueChanged;
            if (handler != null)
            {
                handler(_deviceModel.DtmComponent.RuntimeInformation.DtmSystemTag, changedAccessBiledata);
            }
        }

        #endregion
    }
}
