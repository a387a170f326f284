/*
 * Wraps a generic CANopen parameter reader and writer so that writes and refreshes of this
 * module's parameters run one at a time under a single semaphore. A write first sends the
 * parameter values and then stores them to persistent memory with an SDO download. It then
 * re-reads the application parameter hash and, when alarm or input settings were written, sends
 * one byte of reset flags for the matching statistics. A refresh folds grouped status and
 * diagnostic ids into their combined ids. For configuration parameters it reads the application
 * parameter hash first and re-reads the whole configuration only when the hash changed. Both paths
 * return the ids reported as changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Dtm.CommonComponent.Contract;
using Telsarel.CANopen.DataTypes.Communication;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.Parameter.Model;
using Telsarel.Dtm.Act20cCM.Shared;
using Telsarel.Dtm.Common;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.TapApm;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic.Communication
{
    /// <summary>
    /// Public entry points take the semaphore and delegate to the private Locked methods. Those
    /// methods call each other directly, so no call waits on a semaphore it already holds.
    /// </summary>
    internal class CmDeviceCommunication : IDeviceCommunicationAsync
    {
        /// <summary>
        /// Object index and sub-index that the magic word is written to in step 2 of a write; a
        /// download response without error information marks the store as done.
        /// </summary>
        private const ushort StoreParametersIndex = 0x1010;
        private const byte StoreParametersSubIndex = 4;
        private const uint StoreParametersMagicWord = 0x65766173; // = "save"
        /// <summary>
        /// Single-bit flags, one per statistic. ResetMap ORs them and the combined byte is sent in
        /// one request, so each constant must stay a distinct power of two.
        /// </summary>
        private const byte ResetBitOperationTime = 1;
        private const byte ResetBitNumberOfStarts = 2;
        private const byte ResetBitHighHighMax = 4;
        private const byte ResetBitLowLowMin = 8;
        private const byte ResetBitHighHighCount = 0b00010000;
        private const byte ResetBitHighCount = 0b00100000;
        private const byte ResetBitLowCount = 0b01000000;
        private const byte ResetBitLowLowCount = 0b10000000;

        /// <summary>
        /// Maps a written parameter id to the statistics it invalidates. The four settings of each
        /// alarm level reset that level's counter, and for the outer HighHigh and LowLow levels
        /// also the max or min record. Threshold settings reset operation time and start count.
        /// Range and measuring method set all eight bits (0xFF). Ids not listed reset nothing.
        /// </summary>
        private static readonly IDictionary<string, byte> ResetMap = new Dictionary<string, byte>
        {
            {AlarmParameters.HighHighLimitAlarmLevel.Id, ResetBitHighHighCount|ResetBitHighHighMax},
            {AlarmParameters.HighHighLimitAlarmHysteresis.Id, ResetBitHighHighCount|ResetBitHighHighMax},
            {AlarmParameters.HighHighLimitAlarmOnDelay.Id, ResetBitHighHighCount|ResetBitHighHighMax},
            {AlarmParameters.HighHighLimitAlarmOffDelay.Id, ResetBitHighHighCount|ResetBitHighHighMax},
            {AlarmParameters.HighLimitAlarmLevel.Id, ResetBitHighCount},
            {AlarmParameters.HighLimitAlarmHysteresis.Id, ResetBitHighCount},
            {AlarmParameters.HighLimitAlarmOnDelay.Id, ResetBitHighCount},
            {AlarmParameters.HighLimitAlarmOffDelay.Id, ResetBitHighCount},
            {AlarmParameters.LowLimitAlarmLevel.Id, ResetBitLowCount},
            {AlarmParameters.LowLimitAlarmHysteresis.Id, ResetBitLowCount},
            {AlarmParameters.LowLimitAlarmOnDelay.Id, ResetBitLowCount},
            {AlarmParameters.LowLimitAlarmOffDelay.Id, ResetBitLowCount},
            {AlarmParameters.LowLowLimitAlarmLevel.Id, ResetBitLowLowCount|ResetBitLowLowMin},
            {AlarmParameters.LowLowLimitAlarmHysteresis.Id, ResetBitLowLowCount|ResetBitLowLowMin},
            {AlarmParameters.LowLowLimitAlarmOnDelay.Id, ResetBitLowLowCount|ResetBitLowLowMin},
            {AlarmParameters.LowLowLimitAlarmOffDelay.Id, ResetBitLowLowCount|ResetBitLowLowMin},
            {AIParameters.AIThresholdValue.Id, ResetBitOperationTime | ResetBitNumberOfStarts},
            {AIParameters.AIThresholdHysteresis.Id, ResetBitOperationTime | ResetBitNumberOfStarts},
            {AIParameters.AIRange.Id, ResetBitOperationTime|ResetBitNumberOfStarts|ResetBitHighHighMax|ResetBitLowLowMin|ResetBitLowLowCount|ResetBitHighHighCount|ResetBitLowCount|ResetBitHighCount},
            {AIParameters.AIMeasuringMethod.Id, ResetBitOperationTime|ResetBitNumberOfStarts|ResetBitHighHighMax|ResetBitLowLowMin|ResetBitLowLowCount|ResetBitHighHighCount|ResetBitLowCount|ResetBitHighCount},
        };

        /// <summary>
        /// Configuration ids whose presence in a refresh makes the hash be read first; they are
        /// also split off from the other requested ids by this list.
        /// </summary>
        private static readonly IEnumerable<string> ConfigParametersWithHash = new[]
        {
            ModuleParameters.DeviceTag.Id,
            ModuleParameters.HardwareVersion.Id,
            ModuleParameters.SerialNumber.Id,
            AIParameters.AIRange.Id,
            AIParameters.AIMeasuringMethod.Id,
            AOParameters.AORange.Id,
            AOParameters.TransferFunction.Id,
            AOParameters.AOFaultBehavior.Id,
            AOParameters.AOSubstituteValue.Id,
            AIParameters.AIThresholdValue.Id,
            AIParameters.AIThresholdHysteresis.Id,
            AlarmParameters.HighHighLimitAlarmLevel.Id,
            AlarmParameters.HighHighLimitAlarmHysteresis.Id,
            AlarmParameters.HighHighLimitAlarmOnDelay.Id,
            AlarmParameters.HighHighLimitAlarmOffDelay.Id,
            AlarmParameters.HighHighLimitAlarmRelayEnable.Id,
            AlarmParameters.HighLimitAlarmLevel.Id,
            AlarmParameters.HighLimitAlarmHysteresis.Id,
            AlarmParameters.HighLimitAlarmOnDelay.Id,
            AlarmParameters.HighLimitAlarmOffDelay.Id,
            AlarmParameters.HighLimitAlarmRelayEnable.Id,
            AlarmParameters.LowLimitAlarmLevel.Id,
            AlarmParameters.LowLimitAlarmHysteresis.Id,
            AlarmParameters.LowLimitAlarmOnDelay.Id,
            AlarmParameters.LowLimitAlarmOffDelay.Id,
            AlarmParameters.LowLimitAlarmRelayEnable.Id,
            AlarmParameters.LowLowLimitAlarmLevel.Id,
            AlarmParameters.LowLowLimitAlarmHysteresis.Id,
            AlarmParameters.LowLowLimitAlarmOnDelay.Id,
            AlarmParameters.LowLowLimitAlarmOffDelay.Id,
            AlarmParameters.LowLowLimitAlarmRelayEnable.Id,
            RelayParameters.RelayMode.Id,
            ModuleParameters.ApplicationParameterHash.Id,
            DiagnosticParameters.NE107PrimDiagSetup01To08.Id,
            AIParameters.AISimulationValue.Id,
            AIParameters.AISimulationActive.Id,
            AOParameters.AOSimulationValue.Id,
            AOParameters.AOSimulationActive.Id,
            RelayParameters.RelaySimulationValue.Id,
            RelayParameters.RelaySimulationActive.Id
        };

        /// <summary>
        /// Holds the same ids as ConfigParametersWithHash except ApplicationParameterHash, so after
        /// a hash change every other configuration parameter is re-read without reading the hash a
        /// second time.
        /// </summary>
        private static readonly IEnumerable<string> ConfigParametersWithoutHash = new[]
        {
            ModuleParameters.DeviceTag.Id,
            ModuleParameters.HardwareVersion.Id,
            ModuleParameters.SerialNumber.Id,
            AIParameters.AIRange.Id,
            AIParameters.AIMeasuringMethod.Id,
            AOParameters.AORange.Id,
            AOParameters.TransferFunction.Id,
            AOParameters.AOFaultBehavior.Id,
            AOParameters.AOSubstituteValue.Id,
            AIParameters.AIThresholdValue.Id,
            AIParameters.AIThresholdHysteresis.Id,
            AlarmParameters.HighHighLimitAlarmLevel.Id,
            AlarmParameters.HighHighLimitAlarmHysteresis.Id,
            AlarmParameters.HighHighLimitAlarmOnDelay.Id,
            AlarmParameters.HighHighLimitAlarmOffDelay.Id,
            AlarmParameters.HighHighLimitAlarmRelayEnable.Id,
            AlarmParameters.HighLimitAlarmLevel.Id,
            AlarmParameters.HighLimitAlarmHysteresis.Id,
            AlarmParameters.HighLimitAlarmOnDelay.Id,
            AlarmParameters.HighLimitAlarmOffDelay.Id,
            AlarmParameters.HighLimitAlarmRelayEnable.Id,
            AlarmParameters.LowLimitAlarmLevel.Id,
            AlarmParameters.LowLimitAlarmHysteresis.Id,
            AlarmParameters.LowLimitAlarmOnDelay.Id,
            AlarmParameters.LowLimitAlarmOffDelay.Id,
            AlarmParameters.LowLimitAlarmRelayEnable.Id,
            AlarmParameters.LowLowLimitAlarmLevel.Id,
            AlarmParameters.LowLowLimitAlarmHysteresis.Id,
            AlarmParameters.LowLowLimitAlarmOnDelay.Id,
            AlarmParameters.LowLowLimitAlarmOffDelay.Id,
            AlarmParameters.LowLowLimitAlarmRelayEnable.Id,
            RelayParameters.RelayMode.Id,
            DiagnosticParameters.NE107PrimDiagSetup01To08.Id,
            AIParameters.AISimulationValue.Id,
            AIParameters.AISimulationActive.Id,
            AOParameters.AOSimulationValue.Id,
            AOParameters.AOSimulationActive.Id,
            RelayParameters.RelaySimulationValue.Id,
            RelayParameters.RelaySimulationActive.Id,            
        };

        private readonly IDeviceCommunicationAsync _deviceCommunication;
        /// <summary>
        /// A count of one lets only one write or refresh run against the device at a time.
        /// SemaphoreSlim is not reentrant, which is why the locked methods never call the public
        /// ones.
        /// </summary>
        private readonly System.Threading.SemaphoreSlim _semaphore = new System.Threading.SemaphoreSlim(1, 1);

        public CmDeviceCommunication(IDtmLogger dtmLogger, OnlineParameterModel onlineDataset, BusMappingModelBase busMappingModel)
        {
            // The generic communicator reads and writes the online dataset's values through the
            // bus mapping; this class adds ordering, storing, hash handling and resets around it.
            this._deviceCommunication = new DeviceCommunicationAsync<CanOpenTransactionRequest, CanOpenTransactionResponse>(onlineDataset, busMappingModel, dtmLogger);
        }

        public Task<IEnumerable<string>> WriteParametersToDeviceAsync(IDeviceConnection deviceConnection, IEnumerable<string> parameterIds)
        {
            // The cast throws InvalidCastException unless the connection is the CANopen-typed one,
            // because the store and reset requests are sent on it directly.
            return this._semaphore.ExecuteWithSemaphoreAsync<IEnumerable<string>>(() => this.WriteParametersToDeviceLockedAsync((IDeviceConnection<CanOpenTransactionRequest, CanOpenTransactionResponse>)deviceConnection, parameterIds));
        }

        public Task<IEnumerable<string>> RefreshOnlineDatasetFromDeviceAsync(IDeviceConnection deviceConnection, IEnumerable<string> parameterIds)
        {
            return this._semaphore.ExecuteWithSemaphoreAsync(() => RefreshOnlineDatasetFromDeviceLockedAsync(deviceConnection, parameterIds));
        }

        public Task<IEnumerable<string>> RefreshOnlineDatasetFromDeviceAsync(IDeviceConnection deviceConnection, string parameterId)
        {
            // This single-id overload goes through the list overload and so takes the semaphore
            // too.
            return this.RefreshOnlineDatasetFromDeviceAsync(deviceConnection, new[] { parameterId });
        }

        private async Task<IEnumerable<string>> WriteParametersToDeviceLockedAsync(IDeviceConnection<CanOpenTransactionRequest, CanOpenTransactionResponse> deviceConnection, IEnumerable<string> parameterIds)
        {
            // Materialises the ids once, because they are enumerated both by the write and by the
            // reset loop below.
            var parameterIdsArray = parameterIds as string[] ?? parameterIds.ToArray();

            ///1) First successfully write parameters to device
            var changedIds = await this._deviceCommunication.WriteParametersToDeviceAsync(deviceConnection, parameterIdsArray).ConfigureAwait(false);
            // Copied into a list so that the hash refresh below can append its changed ids.
            var changes = changedIds.ToList();
            ///2) Then store parameters to persistent memory
            var magicWord = BitConverter.GetBytes(StoreParametersMagicWord);
            var request = new CanOpenSdoDownloadRequest(StoreParametersIndex, StoreParametersSubIndex, magicWord, 3, 1, 0);
            var response = await deviceConnection.CommunicationRequestAsync(request).ConfigureAwait(false);
            // Any response other than an error-free download response counts as failure. The
            // exception is thrown after the values were already written, so in that case the
            // caller gets no list of changed ids.
            if (!(response is CanOpenSdoDownloadResponse downloadResp) || downloadResp.ErrorInformation != null)
            {
                throw new FdtCommunicationErrorException("Could not store the parameters");
            }

            ///3) Refresh application parameter hash (only necessary for device)
            var hashChangedIds = await this.RefreshOnlineDatasetFromDeviceLockedAsync(deviceConnection, new[] { ModuleParameters.ApplicationParameterHash.Id }).ConfigureAwait(false);
            // Goes through the locked refresh. The hash is a configuration id, so it is read, and
            // if it changed every other configuration parameter is re-read as well; all of those
            // ids join the result.
            changes.AddRange(hashChangedIds);

            ///4) Reset related statistics (only necessary for device)
            byte reset = 0;
            // Example: writing HighLimitAlarmLevel (0x20) and LowLowLimitAlarmOnDelay (0x80|0x08)
            // gives reset = 0xA8; ids not in ResetMap add nothing.
            foreach (var parameterId in parameterIdsArray)
            {
                if (ResetMap.TryGetValue(parameterId, out byte resetId))
                {
                    reset |= resetId;
                    // Once all eight bits are set no further id can change the byte, for example
                    // as soon as AIRange or AIMeasuringMethod is seen.
                    if (reset == 0xFF)
                    {
                        break;
                    }
                }
            }
            
            // When no written id is mapped, no reset request is sent at all.
            if (reset != 0)
            {
                // Sends the combined flag byte as a one-byte payload to sub-index 1 of the reset
                // object.
                var resetRequest = new CanOpenSdoDownloadRequest(0x2090, 1, new[] { reset }, 0, 1, 0);
                var resetResponse = await deviceConnection.CommunicationRequestAsync(resetRequest).ConfigureAwait(false);
                // Same check as for the store: anything but an error-free download response
                // throws, and by then the values were already written and stored.
                if (!(resetResponse is CanOpenSdoDownloadResponse resetDownloadResp) || resetDownloadResp.ErrorInformation != null)
                {
                    throw new FdtCommunicationErrorException("Could not reset related statistics.");
                }
            }
            ///5) Inform that parameters were changed (these were the logically written ones but also eg ApplicationParameterHash)
            return changes;
        }

        /// <summary>
        /// Called both from the public refresh and from the write path, and the caller must already
        /// hold the semaphore. Returns the hash id if it changed, followed by the ids the generic
        /// communicator reports as changed.
        /// </summary>
        private async Task<IEnumerable<string>> RefreshOnlineDatasetFromDeviceLockedAsync(IDeviceConnection deviceConnection, IEnumerable<string> parameterIds)
        {
            // A copy, so the caller's sequence is not modified by the replacements below.
            var inlist = parameterIds.ToList();

            ///Use the ApplicationParameterHash as indicator if to read some parameters or not:
            ///- if it is not part of the requested parameters, just read the requested parameters
            ///- else, read the ApplicationParameterHash  first to see if any of the requested parameters accumulated to the hash

            if (inlist.RemoveAll(s => s.StartsWith("NE107PrimDiagSetup")) != 0) //also add diag setup parameters which are mapped with one change
            {
                // Every id with this prefix is dropped and the one combined id is added instead,
                // since the individual values come from one mapped object; for example, two setup
                // ids become a single request.
                inlist.Add(DiagnosticParameters.NE107PrimDiagSetup01To08.Id);
            }
            // Same folding for diagnostic status ids, which are all read through the one combined
            // status id.
            if (inlist.RemoveAll(s => s.StartsWith("NE107PrimDiagStatus")) != 0) //also add diag status parameters which are mapped with one change
            {
                inlist.Add(DiagnosticParameters.NE107PrimDiagStatus01To08.Id);
            }
            // The four alarm level states and the relay status are all read through
            // AlarmAndRelayStatus.
            if (inlist.RemoveAll(IsAlarmOrRelayStatus) != 0) //also add alarm relay state which is mapped with one change
            {
                inlist.Add(DiagnosticParameters.AlarmAndRelayStatus.Id);
            }
            // Remove drops only the first AIState entry, and AIState is then read through AIValue.
            if (inlist.Remove(AIParameters.AIState.Id)) // map
            {
                inlist.Add(AIParameters.AIValue.Id);
            }

            // A lazy query, evaluated only by Any below.
            var requestedConfigParameters = inlist.Where(s => ConfigParametersWithHash.Contains(s));
            // Except also removes duplicate ids, so each non-configuration parameter is requested
            // once.
            var otherRequestedParameters = inlist.Except(ConfigParametersWithHash).ToList();
            // Requested configuration parameters are never read directly. If the hash is unchanged
            // their cached values are kept; otherwise the whole configuration is refreshed below.
            var readApplicationHash = requestedConfigParameters.Any();
            var applicationHashChangedOnDevice = false;
            if (readApplicationHash)
            {
                const string hashParameterId = ModuleParameters.ApplicationParameterHash.Id;
                var changedIds = await this._deviceCommunication.RefreshOnlineDatasetFromDeviceAsync(deviceConnection, hashParameterId).ConfigureAwait(false);
                // The hash counts as changed only if the generic communicator lists its id among
                // the changed ones.
                applicationHashChangedOnDevice = changedIds.Contains(hashParameterId);
            }

            // Example: a request for AIRange and AIValue reads the hash first. If the hash is
            // unchanged only AIValue is refreshed; if it changed, AIValue plus every id in
            // ConfigParametersWithoutHash.
            var parametersToRefresh = new List<string>(otherRequestedParameters);
            var changes = new List<string>();

            if (applicationHashChangedOnDevice)
            {
                ///Additionally refreshing parameters for ApplicationHashChange
                parametersToRefresh.AddRange(ConfigParametersWithoutHash);
                // The hash was already read above, so its id is added to the result here by hand.
                changes.Add(ModuleParameters.ApplicationParameterHash.Id);
            }

            // Skips the device call when nothing is left, for example when only configuration ids
            // were requested and the hash is unchanged.
            if (parametersToRefresh.Any())
            {
                var changedIds = await this._deviceCommunication.RefreshOnlineDatasetFromDeviceAsync(deviceConnection, parametersToRefresh).ConfigureAwait(false);
                changes.AddRange(changedIds);
            }

            return changes;
        }

        /// <summary>
        /// Matches the ids that are folded into AlarmAndRelayStatus: the four alarm level states
        /// and the relay status.
        /// </summary>
        private static bool IsAlarmOrRelayStatus(string parameterId)
        {
            return
                parameterId == DiagnosticParameters.HighHighAlarmState.Id ||
                parameterId == DiagnosticParameters.HighAlarmState.Id ||
                parameterId == DiagnosticParameters.LowAlarmState.Id ||
                parameterId == DiagnosticParameters.LowLowAlarmState.Id ||
                parameterId == DiagnosticParameters.RelayStatus.Id;
        }
    }
}
