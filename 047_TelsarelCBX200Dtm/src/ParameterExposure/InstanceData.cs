namespace Telsarel.CBX200.Dtm.ParameterExposure
{
    using System.Diagnostics;
    using Fdt;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Cynorix.Dtm.DataAccess;
    using SydaRio.DtmManager.FdtIntegration;
    using SydaRio.DtmManager.ParameterExposure;

    /// <summary>
    /// Provides handling of instance data, containing current parameter values and
    /// methods to cyclically read data and parameter data from the device and to
    /// write parameter data to the device.
    /// </summary>
    public class InstanceData : InstanceDataBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstanceData"/> class.
        /// </summary>
        /// <param name="deviceModel">Device model of the device.</param>
        public InstanceData(DeviceModelBase deviceModel)
            : base(deviceModel, DtmOperationExecutionType.Modal)
        {
        }

        /// <summary>
        /// Gets information of read and write data and parameter.
        /// </summary>
        /// <param name="operation">Operation method.</param>
        protected override void GetDataInfo(ManualDtmOperation<DataInfo> operation)
        {
            // Data info, read and write pass straight through to the base class with modal
            // execution.
            base.GetDataInfo(operation);
        }

        /// <summary>
        /// Reads out process data and parameter data.
        /// </summary>
        /// <param name="operation">Operation method.</param>
        /// <param name="cancellationToken">Token for cancellation of operation.</param>
        /// <param name="readRequests">Read requests.</param>
        /// <param name="progressCallback">Callback for progress notification.</param>
        protected override void Read(ManualDtmOperation<FdtList<ResponseInfo>> operation, DtmOperationCancellationToken cancellationToken, FdtList<ReadRequest> readRequests, ProgressCallback<FdtList<ResponseInfo>> progressCallback)
        {
            base.Read(operation, cancellationToken, readRequests, progressCallback);
        }

        /// <summary>
        /// Writes parameter data.
        /// </summary>
        /// <param name="operation">Operation method.</param>
        /// <param name="cancellationToken">Token for cancellation of operation.</param>
        /// <param name="writeRequests">Write requests.</param>
        /// <param name="progressCallback">Callback for progress notification.</param>
        protected override void Write(ManualDtmOperation<FdtList<ResponseInfo>> operation, DtmOperationCancellationToken cancellationToken, FdtList<WriteRequest> writeRequests, ProgressCallback<FdtList<ResponseInfo>> progressCallback)
        {
            base.Write(operation, cancellationToken, writeRequests, progressCallback);
        }
    }
}
