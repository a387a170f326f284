using System;
using System.Collections.Generic;
using System.Linq;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Comparison;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.FdtIntegration;
using DeviceModelBase = Telsarel.Dtm.Common.BusinessLogic.DeviceModelBase;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types.Offline;
using SydaRio.DtmManager.Parameter.Types.Online;
using Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Communication.CbxAdapters;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Communication.CbxAdapters;
using Telsarel.Dtm.Common.BusinessLogic.Modbus;
using Telsarel.Dtm.Common.BusinessLogic;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Communication
{
    public partial class Act20pPriveLorCommunicationProvider : CbxModbusCommunicationProvider
    {
        /// <summary>
        /// Parameters read from the device and copied into the offline dataset when they differ;
        /// each must exist in both datasets as a string value parameter, or the casts in the
        /// comparison fail.
        /// </summary>
        private static readonly string[] IdentificationParameters = new []
        {
            "UnitType",
            "SerialNumber",
            "SoftwareRevision",
            "HardwareRevision",
            "Initials",
            "LastConfigDate",
            "ConfiguredBy",
        };

        /// <summary>
        /// Read during the device type check but never copied offline; the sync loop over them only
        /// fetches each online parameter.
        /// </summary>
        private static readonly string[] PasswordParameters = new []
        {
            "ConfigurationPassword",
            "CalibrationPassword",
        };

        private readonly CbxParentCommunicationChannelAdapter _cbxParentCommunicationChannelAdapter;
        private readonly DeviceModel _deviceModel;
        private readonly IDtmComponent _dtmComponent;

        /// <summary>
        /// Set by UpdateOnlineIdentificationData so RequestHandlerForDeviceTypeCheck, which takes
        /// no reference argument, sends on the same channel reference as the check.
        /// </summary>
        private Guid _communicationReference;

        public Act20pPriveLorCommunicationProvider(
            DeviceModelBase deviceModel,
            NetworkDataBase networkDatabase) 
            : base(deviceModel, networkDatabase)
        {
            _dtmComponent = deviceModel.DtmComponent;
            _cbxParentCommunicationChannelAdapter = new CbxParentCommunicationChannelAdapter(
                _dtmComponent, 
                "ACT20P-UI-AO-DO-LP",
                new Act20pPriveLorModbusByteStreamConverter());
            _deviceModel = (DeviceModel)deviceModel;
        }

        private IParentCommunicationChannel ParentCommunicationChannel => _cbxParentCommunicationChannelAdapter;

        /// <summary>
        /// Identification data is read only after the model check passes, so a wrong unit never
        /// overwrites the offline configuration.
        /// </summary>
        protected override void CheckDeviceType(ManualDtmOperation<DeviceTypeCheckResult> operation, Guid communicationReference)
        {
            if (IsCorrectDeviceType(communicationReference))
            {
                // Password parameters are refreshed first, before the identification read and
                // sync.
                UpdateOnlineIdentificationData(communicationReference, PasswordParameters);
                TrySyncDeviceIdentificationParameters(communicationReference);
                operation.SetResult(DeviceTypeCheckResult.Identical);
            }
            else
            {
                operation.SetResult(DeviceTypeCheckResult.Incompatible);
            }
        }

        protected override IParentCommunication GetParentChannel()
        {
            return ParentCommunicationChannel.Communication;
        }

        protected override void StartCommunication(ConnectMode onlineConnectMode)
        {
            base.StartCommunication(onlineConnectMode);
            GoOnlineOnce();
        }

        /// <summary>
        /// Returns IsDifferent true with one detail per identification parameter whose offline and
        /// online values differ; equal values add no detail, and no differences give a plain false
        /// result.
        /// </summary>
        private ComparisonResult CompareIdentificationData()
        {
            var offlineDataSet = DeviceModel.OfflineDataset.ParameterAccess;
            var onlineDataSet = DeviceModel.OnlineDataset.ParameterAccess;

            var parameters = IdentificationParameters.Select(parameterId =>
            {
                var offlineParameter = (OfflineValueParameter<string>)offlineDataSet.GetParameter(parameterId);
                var onlineParameter = (OnlineValueParameter<string>)onlineDataSet.GetParameter(parameterId);
                return new ComparisonDetails(offlineParameter.Label.ConstantValue, offlineParameter.Value, onlineParameter.Value);
            }).Where(details => details.ValueInInstanceDataSet != details.ValueInReference).ToList();

            if (parameters.Any())
            {
                var comparisonDetails = new FdtList<ComparisonDetails>();
                comparisonDetails.AddRange(parameters);

                return new ComparisonResult(true)
                {
                    Details = comparisonDetails
                };
            }

            return new ComparisonResult(false);
        }

        private void GoOnlineOnce()
        {
            BeginGetConnection(GoOnlineOnceCallback, null);
        }

        /// <summary>
        /// The connection taken at the start of communication (which checks the device type and
        /// reads the identification) is handed back at once.
        /// </summary>
        private void GoOnlineOnceCallback(IAsyncResult asyncResult)
        {
            try
            {
                var connection = EndGetConnection(asyncResult);
                EndCloseConnection(BeginCloseConnection(connection, null));
            }
            catch (Exception)
            {
                // No connection: the device stays offline until a page or job connects.
            }
        }

        private bool IsCorrectDeviceType(Guid communicationReference)
        {
            var tr = new FdtList<TransactionRequest>();
            try
            {
                // Reads 0xF holding registers starting at 0x513 and decodes them below as the
                // model name string.
                var request = new Cynorix.Communication.Modbus.ModbusReadHoldingRegistersRequest(0x513, 0xF);
                tr.Add(request);

                var result = ParentCommunicationChannel.Communication.BeginCommunicationRequest(tr, communicationReference, null, null, null);
                var ret = ParentCommunicationChannel.Communication.EndCommunicationRequest(result);
                // Exactly one response is expected for the single request; anything else counts as
                // a wrong device.
                if (ret.Count != 1)
                {
                    // No response or more than one response have been received
                    return false;
                }

                if (ret[0] is Cynorix.Communication.Modbus.ModbusReadHoldingRegistersResponse response)
                {
                    var modelName = ModbusConversionFunctions.ConvertToString(response.RegisterValues, 0, 0xF0);

                    var deviceType = DeviceModel.DtmComponent.RuntimeInformation.GetDeviceType(DeviceModel.DtmComponent.RuntimeInformation.ActiveDeviceType);
                    // Substring match, so a reported name that merely contains the active device
                    // type's name is accepted.
                    if (modelName.Contains(deviceType.Identity.Name))
                    {
                        return true; // Required device type found.
                    }
                    else
                    {
                        return false; // Wrong Device Type.
                    }
                }
                else
                {
                    return false; // Not applicable.
                }
            }
            catch (Exception)
            {
                return false; // No response received.
            }
        }

        /// <summary>
        /// Copies every identification value from online to offline in a working copy, commits it,
        /// saves it transactionally and tells the UI the offline data changed.
        /// </summary>
        private void SyncOfflineIdentificationData()
        {
            var offlineDataset = DeviceModel.OfflineDataset.CreateWorkingCopy();
            var offlineDataSet = offlineDataset.ParameterAccess;
            var onlineDataSet = DeviceModel.OnlineDataset.ParameterAccess;

            foreach (var parameterId in IdentificationParameters)
            {
                var onlineParameter = (OnlineValueParameter)onlineDataSet.GetParameter(parameterId);
                var offlineParameter = (OfflineValueParameter)offlineDataSet.GetParameter(parameterId);
                offlineParameter.SetValue(onlineParameter.GetValue());
            }

            foreach (var parameterId in PasswordParameters)
            {
                var onlineParameter = (OnlineValueParameter)onlineDataSet.GetParameter(parameterId);
            }

            // Commit must precede the save, otherwise the saved dataset lacks the copied values.
            offlineDataset.CommitChanges();
            DeviceModel.SaveOfflineDatasetWithTransaction();
            DeviceModel.DtmComponent.Functions.SendUiFunctionEvent(new SydaRio.DtmManager.DtmUiMessages.OfflineDataUpdateMessage());
        }

        private void TrySyncDeviceIdentificationParameters(Guid communicationReference)
        {
            UpdateOnlineIdentificationData(communicationReference, IdentificationParameters);

            if (CompareIdentificationData().IsDifferent)
            {
                SyncOfflineIdentificationData();
            }
        }

        private FdtList<TransactionResponse> RequestHandlerForDeviceTypeCheck(FdtList<TransactionRequest> arg)
        {
            var result = ParentCommunicationChannel.Communication.BeginCommunicationRequest(arg, _communicationReference, null, null, null);
            return ParentCommunicationChannel.Communication.EndCommunicationRequest(result);
        }

        /// <summary>
        /// Temporarily swaps the model's provider to one routing requests through this instance,
        /// because the normal provider cannot be used while the device type check is still running.
        /// </summary>
        private void UpdateOnlineIdentificationData(Guid communicationReference, string[] parametersToRead)
        {
            try
            {
                _communicationReference = communicationReference;
                var onlineDataset = DeviceModel.OnlineDataset.CreateWorkingCopy();

                var deviceIdentification = new CommunicationProviderWithConnection(_dtmComponent, RequestHandlerForDeviceTypeCheck);
                _deviceModel.ChangeCommunicationProvider(deviceIdentification);

                var communicationJob = new CommunicationJob(DeviceModel, onlineDataset, DtmOperationExecutionType.Synchronous);
                foreach (var parameterId in parametersToRead)
                {
                    communicationJob.AddReadRequest(new ParameterReadRequest
                    {
                        ParameterId = parameterId
                    });
                }

                var asyncResult = communicationJob.BeginExecute(null, null, null);
                communicationJob.EndExecute(asyncResult);
            }
            catch
            {
                // ignored
            }
            finally
            {
                // Always restores this provider, even after a failed read, so later traffic does
                // not stay on the temporary handler.
                _deviceModel.ChangeCommunicationProvider(this);
            }
        }
    }
}
