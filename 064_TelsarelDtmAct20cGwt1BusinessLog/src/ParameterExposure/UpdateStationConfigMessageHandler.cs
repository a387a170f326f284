/*
 * Serves two UI requests for the station configuration of up to 32 module slots. A read request
 * opens a connection kept in _connectionHandle and refreshes the reference-list and live-list
 * parameters. It then compares each occupied slot's product code and config hash to build per-slot
 * change descriptions and one overall in-sync flag. An update request writes a fixed word to one
 * register, then polls a status parameter every 500 ms over the stored handle until bit 0x08
 * clears. The polling depends on the handle opened by a read, so a read must come before an
 * update; each read replaces the handle, and Unregister disposes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Act20cGwt1.Shared.Messages;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// Represents the UI message handler for updating station configuration status
    /// </summary>
    /// <seealso cref="Telsarel.Dtm.Common.BusinessLogic.ParameterExposure.IUiMessageHandler" />
    internal class UpdateStationConfigMessageHandler : IUiMessageHandler
    {
        private readonly IDeviceCommunicationAsync _deviceCommunication;
        /// <summary>
        /// Used both to open the connection stored in _connectionHandle and to send the register
        /// write in SendMagicWordToDeviceAsync.
        /// </summary>
        private readonly IInternalModbusCommunication _communication;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// The model whose ParameterAccess the read loop and the sync poll query after each
        /// refresh.
        /// </summary>
        private readonly SydaRio.DtmManager.Parameter.Model.OnlineParameterModel _onlineDataset;
        private readonly IFrameUiAsync _frameUi;
        /// <summary>
        /// Built once per type: 32 slots times 11 ids gives 352 ids, materialized by ToArray so the
        /// iterator is not rerun on every refresh.
        /// </summary>
        private static readonly IEnumerable<string> StationConfigParameterIds = CreateListOfParameterIds().ToArray();
        /// <summary>
        /// Set by each read request and used by the later sync polling. It is null until the first
        /// read, disposed and replaced on the next read, and disposed in Unregister.
        /// </summary>
        private IConnectionHandle<ModbusTransactionRequest, ModbusTransactionResponse> _connectionHandle;
        /// <summary>
        /// Identifies this UI instance to the frame when the connection callback asks it to close.
        /// </summary>
        private readonly System.Guid _invokeId;
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateStationConfigMessageHandler"/> class.
        /// </summary>
        public UpdateStationConfigMessageHandler(
            IDeviceCommunicationAsync deviceCommunication,
            IInternalModbusCommunication communication,
            IEventAggregator eventAggregator,
            SydaRio.DtmManager.Parameter.Model.OnlineParameterModel onlineDataset,
            IFrameUiAsync frameUi,
            System.Guid invokeId)
        {
            _deviceCommunication = deviceCommunication;
            _communication = communication;
            _eventAggregator = eventAggregator;
            _onlineDataset = onlineDataset;
            _frameUi = frameUi;
            _invokeId = invokeId;
        }

        public Task<DtmResponseMessage> ProcessMessageAsync(DtmRequestMessage dtmRequestMessage, System.Threading.CancellationToken cancellationToken)
        {
            // Read and update requests are told apart by type only; the handlers use no data from
            // either request.
            if (dtmRequestMessage is Telsarel.Dtm.Act20cGwt1.Shared.Messages.ReadStationConfigurationRequest)
            {
                return ProcessReadStationConfigurationRequest();
            }

            if (dtmRequestMessage is Telsarel.Dtm.Act20cGwt1.Shared.Messages.UpdateStationConfigurationRequest)
            {
                return ProcessUpdateStationConfigurationRequest();
            }

            // Any other message type is reported through a faulted task rather than a synchronous
            // throw.
            return Task.FromException<DtmResponseMessage>(new System.NotImplementedException());
        }

        public void Unregister()
        {
            // Releases the connection opened by the last read request, if there is one.
            _connectionHandle?.Dispose();
        }

        private async Task<DtmResponseMessage> ProcessReadStationConfigurationRequest()
        {
            // Any connection from an earlier read is disposed first, so repeated reads never hold
            // two connections.
            _connectionHandle?.Dispose();
            // This connection stays open across calls, and the callback passed here closes this
            // DTM's UI.
            _connectionHandle = await this._communication.OpenConnectionAsync(StopCommunicationCallback, null, CancellationToken.None, "Update Station Config").ConfigureAwait(false);

            // Only the 352 station configuration ids are refreshed; the loop below reads their
            // values from the online dataset.
            await _deviceCommunication.RefreshOnlineDatasetFromDeviceAsync(this._connectionHandle, StationConfigParameterIds).ConfigureAwait(false);                                    
        
            const int moduleNumberMax = 32;

            SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess.IParameterAccess dataSet = _onlineDataset.ParameterAccess;

            List<StationConfigurationDetail> list = new List<StationConfigurationDetail>();

            // Starts true and turns false at the first occupied slot whose lists differ; a station
            // with no occupied slots counts as in sync.
            bool isInSync = true;

            for (var i = 1; i <= moduleNumberMax; i++)
            {
                // Zero-padded to two digits, so slot 1 reads ids ending in 01 and slot 32 reads
                // ids ending in 32.
                string postfix = i.ToString("D2");
                uint liveListProductCode = dataSet.GetParameterValue<uint>("LiveListProductCode" + postfix);
                uint referenceListProductCode = dataSet.GetParameterValue<uint>("ReferenceListProductCode" + postfix);

                // A slot with product code 0 in both lists is treated as empty and adds no detail
                // row.
                if ((liveListProductCode == 0) && (referenceListProductCode == 0))
                    continue;

                uint liveListConfigHash = dataSet.GetParameterValue<uint>("LiveListConfigHash" + postfix);
                uint referenceListConfigHash = dataSet.GetParameterValue<uint>("ReferenceListConfigHash" + postfix);

                // A different product code or a different config hash marks the station as out of
                // sync. For example, live and reference code 5 with hashes 7 and 9 sets isInSync
                // to false.
                if ((liveListProductCode != referenceListProductCode) || (liveListConfigHash != referenceListConfigHash))
                {
                    isInSync = false;
                }

                string changeDescriptionDetails;
                // The reference values go in as the configured side and the live values as the
                // present side.
                string changeDescription = DetermineChangeDescription(
                    referenceListProductCode, referenceListConfigHash, liveListProductCode, liveListConfigHash, out changeDescriptionDetails);

                // The reported address is the slot number plus one, so slot 01 becomes address 2;
                // the module type comes from the live product code.
                StationConfigurationDetail detail = new StationConfigurationDetail
                {
                    Address = i + 1,
                    ModuleType = Telsarel.Dtm.Act20cGwt1.BusinessLogic.Model.DeviceModelDefinition.DetermineModuleType(liveListProductCode),
                    ChangeDescription = changeDescription,
                    ChangeDescriptionDetails = changeDescriptionDetails
                };

                list.Add(detail);
            }

            return new ReadStationConfigurationResponse
            {
                IsInSync = isInSync,
                Details = list
            };
        }

        private Task StopCommunicationCallback()
        {
            return _frameUi.CloseDtmUiAsync(new Fdt.InvokeId(_invokeId));
        }

        private async Task<DtmResponseMessage> ProcessUpdateStationConfigurationRequest()
        {
            // Writes one fixed word into a single register with a write-multiple-registers
            // request, then waits until the status bit reports that synchronization has ended.
            await SendMagicWordToDeviceAsync(32833, 13806).ConfigureAwait(false);
            await WaitForSynchronizationEndAsync();

            return new UpdateStationConfigurationResponse();
        }

        private async Task WaitForSynchronizationEndAsync()
        {
            bool isSyncInProgress;
            do
            {
                // The delay comes before each poll, so the first status read happens 500 ms after
                // the write. The loop has no limit of its own and runs until the bit reads clear
                // or a call throws.
                await Task.Delay(TimeSpan.FromMilliseconds(500)).ConfigureAwait(false);
                isSyncInProgress = await GetSyncStatusFromDeviceAsync().ConfigureAwait(false);
            } while (isSyncInProgress);
        }

        private async Task<bool> GetSyncStatusFromDeviceAsync()
        {
            // Refreshes only the status parameter, over the handle from the last read request.
            IEnumerable<string> changedParameters = await _deviceCommunication.RefreshOnlineDatasetFromDeviceAsync(this._connectionHandle, "NE107PrimDiagStatus07SyncInProgress").ConfigureAwait(false);

            // Reuses the result when it is already an array and otherwise copies it once, so the
            // sequence is enumerated only once; null stays null.
            string[] changedParametersArray = changedParameters as string[] ?? changedParameters?.ToArray();
            // The null check keeps Any from being called on null, and changes are published only
            // when the refresh reported some.
            if ((changedParameters != null) && (changedParametersArray.Any()))
            {
                _eventAggregator.OnParameterChanged(changedParametersArray, DataSource.Online, false, true, true);
            }

            // Read as int and reinterpreted as uint so the bit test below works on all 32 bits.
            uint ne107PrimDiagStatus07SyncInProgress = (uint)_onlineDataset.ParameterAccess.GetParameterValue<int>("NE107PrimDiagStatus07SyncInProgress");

            // Only bit 3 counts: a value of 12 (binary 1100) keeps the poll going, while 4 (binary
            // 0100) ends it.
            return (ne107PrimDiagStatus07SyncInProgress & 0x08) == 0x08;
        }

        /// <summary>
        /// Creates the list of station configuration parameter ids.
        /// </summary>
        /// <returns>List of parameter ids which need to get the reference list and live list </returns>
        private static IEnumerable<string> CreateListOfParameterIds()
        {
            // Must match the 32 slots walked by the read loop, since that loop reads these ids
            // from the dataset.
            const int moduleNumberMax = 32;

            for (var i = 1; i <= moduleNumberMax; i++)
            {
                // Yields 11 ids per slot: five reference-list ids, five live-list ids and one
                // device-status id.
                string postfix = i.ToString("D2");
                yield return "ReferenceListVendorId" + postfix;
                yield return "ReferenceListProductCode" + postfix;
                yield return "ReferenceListRevisionNumber" + postfix;
                yield return "ReferenceListSerialNumber" + postfix;
                yield return "ReferenceListConfigHash" + postfix;

                yield return "LiveListVendorId" + postfix;
                yield return "LiveListProductCode" + postfix;
                yield return "LiveListRevisionNumber" + postfix;
                yield return "LiveListSerialNumber" + postfix;
                yield return "LiveListConfigHash" + postfix;

                yield return "CCDeviceNE107DeviceStatus" + postfix;
            }
        }

        private async Task SendMagicWordToDeviceAsync(ushort address, ushort magicWord)
        {
            ModbusWriteMultipleRegistersRequest request = new ModbusWriteMultipleRegistersRequest(address, new ushort[] { magicWord });
            // Sent through _communication directly rather than through the stored connection
            // handle, and without cancellation.
            await _communication.CommunicationRequestAsync(request, CancellationToken.None).ConfigureAwait(false);
        }

        private static string DetermineChangeDescription(
            uint configuredProductCode,
            uint configuredModuleConfig,
            uint presentProductCode,
            uint presentModuleConfig,
            out string changeDescriptionDetails)
        {
            // Stays null unless the module type changed or a module was removed.
            changeDescriptionDetails = null;

            // Equal product codes mean the same module type, and then only the config hash
            // decides; equal hashes return null for both outputs.
            if (configuredProductCode == presentProductCode)
            {
                // Module type is unchanged but the module config may be different
                if (configuredModuleConfig != presentModuleConfig)
                {
                    return Shared.Resources.BusinessLogicResources.UpdateStationConfig_ModuleConfigurationChanged;
                }

                return null;
            }

            // Module type has changed
            if (configuredProductCode == 0)
            {
                // A reference code of 0 with a nonzero live code means a module appeared in an
                // empty slot; no details are produced.
                return Shared.Resources.BusinessLogicResources.UpdateStationConfig_NewModuleAdded;
            }
            
            // The old module type is named in the details of both remaining cases.
            string configuredModuleType = Telsarel.Dtm.Act20cGwt1.BusinessLogic.Model.DeviceModelDefinition.DetermineModuleType(configuredProductCode);
            
            // A live code of 0 with a nonzero reference code means the configured module is no
            // longer present.
            if (presentProductCode == 0)
            {
                changeDescriptionDetails = string.Format(Shared.Resources.BusinessLogicResources.UpdateStationConfig_ModuleRemoved_Details, configuredModuleType);
                return Shared.Resources.BusinessLogicResources.UpdateStationConfig_ModuleRemoved;
            }

            // Both codes are nonzero and differ, so a different module type now sits in the slot.
            changeDescriptionDetails = string.Format(Shared.Resources.BusinessLogicResources.UpdateStationConfig_ModuleTypeChanged_Details, configuredModuleType);
            return Shared.Resources.BusinessLogicResources.UpdateStationConfig_ModuleTypeChanged;
        }
    }
}
