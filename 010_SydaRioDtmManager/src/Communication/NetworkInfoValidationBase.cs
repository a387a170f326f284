/*
 * Runs network-info validation as an asynchronous operation through the device model's DTM
 * operation service, in Begin, End and Cancel form. Begin wraps the subclass's ValidateNetworkInfo
 * in a ManualDtmOperation<bool>. It starts that operation under a fixed group name with the
 * execution type chosen at construction, and returns the operation itself as the IAsyncResult. End
 * and Cancel cast that result back to read the boolean outcome or to stop the work.
 */
using System;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Network;
using SydaRio.DtmManager.FdtIntegration;

namespace SydaRio.DtmManager.Communication
{
    public abstract class NetworkInfoValidationBase : INetworkInfoValidation
    {
        /// <summary>
        /// Group name under which every validation started here is run.
        /// </summary>
        private const string NetworkInfoValidationGroup = "NetworkInfoValidationGroup";
        private readonly DeviceModelBase _deviceModel;
        private readonly DtmOperationExecutionType _operationExecutionType;

        protected NetworkInfoValidationBase(DeviceModelBase deviceModel, DtmOperationExecutionType operationExecutionType)
        {
            _deviceModel = deviceModel;
            _operationExecutionType = operationExecutionType;
        }

        protected DeviceModelBase DeviceModel
        {
            get { return _deviceModel; }
        }

        public IAsyncResult BeginValidateNetworkInfo(NetworkDataInfo networkInfo, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            var operation = new ManualDtmOperation<bool>(
                "ValidateNetworkInfo",
                (manualOperation, token) => ValidateNetworkInfo(manualOperation, token, progress, networkInfo),
                callback, asyncState);

            _deviceModel.DtmComponent.DtmOperation.Start(NetworkInfoValidationGroup, operation,
                        _operationExecutionType);

            // The operation doubles as the IAsyncResult that End and Cancel cast back.
            return operation;
        }

        /// <summary>
        /// Anything that is not a ManualDtmOperation makes the cast throw InvalidCastException.
        /// </summary>
        public void CancelValidateNetworkInfo(IAsyncResult asyncResult)
        {
            ((ManualDtmOperation)asyncResult).Cancel();
        }

        /// <summary>
        /// Rejects any other result type with ArgumentException, then GetResult supplies the
        /// validation outcome.
        /// </summary>
        public bool EndValidateNetworkInfo(IAsyncResult asyncResult)
        {
            var operation = asyncResult as ManualDtmOperation<bool>;

            if (!(asyncResult is ManualDtmOperation<bool>))
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }

            return operation.GetResult();
        }

        protected abstract void ValidateNetworkInfo(ManualDtmOperation<bool> operation, DtmOperationCancellationToken token,
                                                    ProgressCallback progressCallback, NetworkDataInfo networkDataInfo);
    }
}
