/*
 * Carries out online reads and writes for a device model through an injected device communication
 * object, with serial execution. A read fetches the readable online parameters, copies their
 * values into the matching offline parameters, saves the offline dataset and notifies the UI. A
 * write copies offline values into a working copy of the online dataset and sends the matched ids.
 * Both report their outcome through the operation object, and a status read returns no status.
 */
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.DataAccess;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Fdt;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Parameter.Types.Offline;
using SydaRio.DtmManager.Parameter.Types.Online;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    public class OnlineOperation : OnlineOperationBase 
    {
        private readonly IDeviceCommunication _deviceCommunication;

        public OnlineOperation(DeviceModelBase deviceModel, IDeviceCommunication deviceCommunication) : base(deviceModel, DtmOperationExecutionType.Serial)
        {
            _deviceCommunication = deviceCommunication;
        }

        /// <summary>
        ///     Reads some other data from the device. Call SetCompleted() or SetException() to signal completion.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Okay here. Exception handling is done in receiver of operation.")]
        protected override void ReadDataFromDevice(ManualDtmOperation operation, DtmOperationCancellationToken token, ProgressCallback progressCallback)
        {
            // This check runs before the try block, so a null operation is thrown to the caller
            // instead of being reported through SetException.
            if (operation == null) throw new ArgumentNullException("operation");

            // LINQ defers this query, so the online parameters are filtered only when the sequence
            // is enumerated.
            var parametersToRead = DeviceModel.OnlineDataset.ParameterAccess.AllParameters
                .OfType<OnlineValueParameter>()
                .Where(parameter => parameter.IsReadable)
                .Select(parameter => parameter.Id);

            try
            {
                _deviceCommunication.ReadParametersFromDevice(parametersToRead);
                // Runs only after the device read returns, so the offline values take the freshly
                // read online values before the save.
                SynchronizeOfflineDataset();

                // Saving after synchronization persists the copied values. The state changes and
                // the UI event below happen only if the save did not throw.
                DeviceModel.SaveOfflineDatasetWithTransaction();

                ((InstanceData)DeviceModel.InstanceData).SetInstanceDataState(ModificationInDtm.Changed);
                ((DeviceData)DeviceModel.DeviceData).SetDeviceDataState(ModificationInDevice.Unchanged);
                DeviceModel.DtmComponent.Functions.SendUiFunctionEvent(new OfflineDataUpdateMessage());

                operation.SetCompleted();
            }
            catch (Exception exception)
            {
                // Any exception from the device read, the synchronization or the save is handed to
                // the operation instead of propagating.
                operation.SetException(exception);
            }
        }

        /// <summary>
        ///     Writes some other data to the device. Call SetCompleted() or SetException() to signal completion.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Okay here. Exception handling is done in receiver of operation.")]
        protected override void WriteDataToDevice(ManualDtmOperation operation, DtmOperationCancellationToken token, ProgressCallback progressCallback)
        {
            if (operation == null) throw new ArgumentNullException("operation");

            // Offline values are set on this working copy, which is what gets sent to the device.
            var workingCopy = DeviceModel.OnlineDataset.CreateWorkingCopy();
            var workingCopyParameterAccess = workingCopy.ParameterAccess;
            var offlineDatasetParameterAccess = DeviceModel.OfflineDataset.ParameterAccess;

            var sendIds = new System.Collections.Generic.List<string>();

            foreach (var onlineParameter in workingCopyParameterAccess.AllParameters)
            {
                var onlineValueParameter = onlineParameter as OnlineValueParameter;
                // Parameters are matched by Id through a linear search of the offline dataset. An
                // online parameter without an offline value counterpart of the right type is
                // skipped, and its id is not sent.
                var offlineValueParameter = offlineDatasetParameterAccess.AllParameters.FirstOrDefault(p => p.Id == onlineParameter.Id) as OfflineValueParameter;

                if ((onlineValueParameter != null) && (offlineValueParameter != null))
                {
                    onlineValueParameter.SetValue(offlineValueParameter.GetValue());
                    sendIds.Add(onlineParameter.Id);
                }
            }

            // The copying loop above is outside this try, so its failures propagate to the caller
            // instead of going to SetException.
            try
            {
                _deviceCommunication.WriteParametersToDevice(sendIds, workingCopy);

                ((InstanceData)DeviceModel.InstanceData).SetInstanceDataState(ModificationInDtm.Changed);
                ((DeviceData)DeviceModel.DeviceData).SetDeviceDataState(ModificationInDevice.Unchanged);
                DeviceModel.DtmComponent.Functions.SendUiFunctionEvent(new OnlineParametersChangedEventData());

                operation.SetCompleted();
            }
            catch (Exception exception)
            {
                operation.SetException(exception);
            }
        }

        /// <summary>
        ///     Reads the device status.
        /// </summary>
        protected override void ReadDeviceStatus(ManualDtmOperation<Cynorix.Dtm.DeviceStatus> operation, ProgressCallback progressCallback)
        {
            if (operation == null) throw new ArgumentNullException("operation");

            // No status is produced; the operation completes with a null result.
            operation.SetResult(null);
        }

        protected override Cynorix.Dtm.SupportedTransfer GetSupportedTransfers()
        {
            return Cynorix.Dtm.SupportedTransfer.ReadAllDataFromDtm | Cynorix.Dtm.SupportedTransfer.WriteAllDataToDtm;
        }

        /// <summary>
        /// Copies each online value parameter's value into the offline value parameter with the
        /// same Id, then sets the OfflineDataInitialized flag. It is called from ReadDataFromDevice
        /// inside that method's try.
        /// </summary>
        private void SynchronizeOfflineDataset()
        {
            foreach (var sourceParameter in DeviceModel.OnlineDataset.ParameterAccess.AllParameters)
            {
                var sourceOnlineParameter = sourceParameter as OnlineValueParameter;

                if (sourceOnlineParameter != null)
                {
                    var targetOfflineParameter =
                        DeviceModel.OfflineDataset.ParameterAccess.AllParameters.FirstOrDefault(
                            p => p.Id == sourceParameter.Id) as OfflineValueParameter;

                    if (targetOfflineParameter != null)
                    {
                        targetOfflineParameter.SetValue(sourceOnlineParameter.GetValue());
                    }
                }
            }

            // If GetParameter returns null or a parameter of another type, the as cast gives null
            // and the next line throws. ReadDataFromDevice then reports that through SetException,
            // and the save is skipped.
            var initializedParameter =
                DeviceModel.OfflineDataset.ParameterAccess.GetParameter("OfflineDataInitialized") as BoolOfflineParameter;
            initializedParameter.Value = true;
        }

    }
}
