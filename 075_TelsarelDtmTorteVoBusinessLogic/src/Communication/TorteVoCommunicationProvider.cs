/*
 * Modbus communication provider for this device that, on connect, checks the attached device's
 * identity and copies its identification values into the offline dataset. CheckDeviceType reads a
 * block of holding registers through the parent channel adapter and accepts the device only if the
 * resulting text contains the active device type's name. On acceptance, the four identification
 * parameters are read into an online working copy by a CommunicationJob running over
 * CommunicationProviderWrapper. They are then compared with the offline values and written back
 * offline when any differ. StartCommunication also requests a connection whose callback lives in
 * the other part of this partial class.
 */
using System;
using System.Linq;
using Fdt;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm;
using Cynorix.Dtm.Comparison;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Parameter.Types.Offline;
using SydaRio.DtmManager.Parameter.Types.Online;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Modbus;
using Telsarel.Dtm.TorteVo.BusinessLogic.Communication.CbxAdapters;

namespace Telsarel.Dtm.TorteVo.BusinessLogic.Communication
{
    public partial class TorteVoCommunicationProvider : CbxModbusCommunicationProvider
    {
        /// <summary>
        /// Created once per provider and returned for every parent channel access, so the device
        /// check and the base communication share one adapter.
        /// </summary>
        private readonly CbxParentCommunicationChannelAdapter _cbxParentCommunicationChannelAdapter;
        private readonly IDtmComponent _dtmComponent;
        /// <summary>
        /// Parameter ids that are read, compared and synchronized as identification data; each must
        /// exist in both datasets with the value parameter types cast to below, or those casts
        /// throw.
        /// </summary>
        private static readonly string[] IdentificationParameters = { 
            "UnitType",
            "SerialNumber",
            "Version",
            "HardwareRevision"
        };

        private IParentCommunicationChannel ParentCommunicationChannel
        {
            get
            {
                return _cbxParentCommunicationChannelAdapter;
            }
        }

        public TorteVoCommunicationProvider(DeviceModelBase deviceModel, NetworkDataBase networkDatabase)
            : base(deviceModel, networkDatabase)
        {
            _dtmComponent = deviceModel.DtmComponent;
            _cbxParentCommunicationChannelAdapter = new CbxParentCommunicationChannelAdapter(_dtmComponent, "ACT20P-UI-2RCO");
        }

        protected override void CheckDeviceType(ManualDtmOperation<DeviceTypeCheckResult> operation,
            Guid communicationReference)
        {
            // The sync runs only for an accepted device and swallows its own failures, so the
            // result is Identical even when the sync did not finish.
            if (IsCorrectDeviceType(communicationReference))
            {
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
            // Runs after the base has started communication; completion is handled by
            // GoOnlineOnceCallback.
            GoOnlineOnce();
        }

        private ComparisonResult CompareIdentificationData()
        {
            var offlineDataSet = DeviceModel.OfflineDataset.ParameterAccess;
            var onlineDataSet = DeviceModel.OnlineDataset.ParameterAccess;
            // Each parameter yields one ComparisonDetails of label, offline value and online
            // value, and only entries whose two values differ are kept; for example, matching
            // SerialNumber but different Version leaves exactly one entry.
            var differences = IdentificationParameters.Select(parameterId =>
            {
                var offlineParameter = (OfflineValueParameter<string>)offlineDataSet.GetParameter(parameterId);
                var onlineParameter = (OnlineValueParameter<string>)onlineDataSet.GetParameter(parameterId);
                return new ComparisonDetails(offlineParameter.Label.ConstantValue, offlineParameter.Value,
                    onlineParameter.Value);
            }).Where(details => details.ValueInInstanceDataSet != details.ValueInReference).ToList();

            // An empty list means no differences, reported as ComparisonResult(false) without
            // details.
            if (differences.Any())
            {
                var comparisonDetailsList = new FdtList<ComparisonDetails>();
                comparisonDetailsList.AddRange(differences);
                return new ComparisonResult(true) { Details = comparisonDetailsList };
            }
            return new ComparisonResult(false);
        }

        private void GoOnlineOnce()
        {
            BeginGetConnection(GoOnlineOnceCallback, null);
        }

        private bool IsCorrectDeviceType(Guid communicationReference)
        {
            var request = new FdtList<TransactionRequest>();
            try
            {
                // Request Modbus-Block to check its ID information.
                var identificationRequest = new ModbusReadHoldingRegistersRequest(99, 12);
                request.Add(identificationRequest);

                // The communication provider is being triggered instead of directly being called
                // to avoid the lack of Procedural Layer Datastorage in installation process
                var result = ParentCommunicationChannel.Communication.BeginCommunicationRequest(request,
                    communicationReference, null, null, null);
                var response = ParentCommunicationChannel.Communication.EndCommunicationRequest(result);
                // Anything other than exactly one response is treated as a wrong device.
                if (response.Count != 1)
                {
                    return false;
                }

                var modbusResponse = response[0] as ModbusReadHoldingRegistersResponse;
                if (modbusResponse != null)
                {
                    // The register values are converted to text, and the active device type's
                    // identity name is searched for as a case-sensitive substring.
                    string connectedDevice = ModbusConversionFunctions.ConvertToString(modbusResponse.RegisterValues, 0x00, 192);

                    var deviceType = DeviceModel.DtmComponent.RuntimeInformation.GetDeviceType(DeviceModel.DtmComponent.RuntimeInformation.ActiveDeviceType);
                    
                    if (connectedDevice.Contains(deviceType.Identity.Name))
                        return true;
                    else
                        return false;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception) 
            {
                return false;
            }
        }
        
        private void SyncOfflineIdentificationData()
        {
            // Edits go to a working copy that replaces the offline data only at CommitChanges; it
            // is then saved in a transaction and the UI is told the offline data changed.
            var offlineDataSet = DeviceModel.OfflineDataset.CreateWorkingCopy();
            var offlineAccess = offlineDataSet.ParameterAccess;
            var onlineDataSet = DeviceModel.OnlineDataset.ParameterAccess;
            
            foreach (string identificationParameter in IdentificationParameters)
            {
                var onlineParameter = (OnlineValueParameter)onlineDataSet.GetParameter(identificationParameter);
                var offlineValueParameter = (SydaRio.DtmManager.Parameter.Types.Offline.OfflineValueParameter)offlineAccess.GetParameter(identificationParameter);
                // The online value is copied as-is, overwriting whatever the offline dataset held.
                offlineValueParameter.SetValue(onlineParameter.GetValue());
            }
            offlineDataSet.CommitChanges();
            DeviceModel.SaveOfflineDatasetWithTransaction();
            DeviceModel.DtmComponent.Functions.SendUiFunctionEvent(new SydaRio.DtmManager.DtmUiMessages.OfflineDataUpdateMessage());
        }

        private void TrySyncDeviceIdentificationParameters(Guid communicationReference)
        {
            try
            {
                // Must run first so the comparison sees values freshly read from the device.
                UpdateOnlineIdentificationData(communicationReference);

                var comparedata = CompareIdentificationData();
                if (comparedata.IsDifferent)
                {
                    SyncOfflineIdentificationData();
                }
            }
            catch (Exception ex)
            {
                // droppig this, as this is just to support user in case of changes
                // by connect the dtm often these differences will disappear
                // the differences are not that important after all, as checkdevice provides this info             
            }
        }

        private void UpdateOnlineIdentificationData(Guid communicationReference)
        {
            var workingCopy = DeviceModel.OnlineDataset.CreateWorkingCopy();
            // Wraps this provider with the already open reference, so the job reuses the current
            // connection and its connect and close steps cause no device traffic.
            var communicationProvider = new CommunicationProviderWrapper(DeviceModel.DtmComponent,
                communicationReference, this);
            var communicationJob = new CommunicationJob(DeviceModel.BusMappingModel, communicationProvider, workingCopy,
                DeviceModel.DtmComponent, DtmOperationExecutionType.Asynchronous);
            foreach (string identificationParameter in IdentificationParameters)
            {
                communicationJob.AddReadRequest(new ParameterReadRequest { ParameterId = identificationParameter });
            }
            // EndExecute is called right away on the returned result, so the job finishes before
            // the comparison in TrySyncDeviceIdentificationParameters.
            var result = communicationJob.BeginExecute(null, null, null);
            communicationJob.EndExecute(result);
        }
    }
}
