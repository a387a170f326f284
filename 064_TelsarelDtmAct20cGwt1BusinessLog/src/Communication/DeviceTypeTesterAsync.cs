/*
 * Checks whether the Modbus device behind a connection is the expected device type, and aligns the
 * project data with it. CheckDeviceTypeAsync runs three steps in order. First it reads the Modbus
 * device identification, retrying once, and checks vendor, product code and version prefix. Next
 * it reads four identification parameters from the device, compares them with the offline data set
 * and, when allowed, copies them into the offline data and saves it. Last, it resets the process
 * value data format on the device from 1 to 0. The instance remembers the last difference the user
 * rejected, so repeated checks against that device do not prompt again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

using Fdt;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm;
using Cynorix.Dtm.Comparison;

using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.Parameter.Model.Parameters.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types.Offline;
using SydaRio.DtmManager.Parameter.Types.Online;

using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.Resources;
using Telsarel.Dtm.Common;
using Telsarel.Dtm.Common.TapApm;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
using Telsarel.Dtm.Act20cGwt1.Shared.Resources;

using IDtmComponentAsync = Telsarel.Dtm.Common.TapApm.TapDtmComponent.IDtmComponentAsync;
using OfflineParameterModel = SydaRio.DtmManager.Parameter.Model.OfflineParameterModel;
using OnlineParameterModel = SydaRio.DtmManager.Parameter.Model.OnlineParameterModel;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.Communication
{
    /// <summary>
    /// Implements component interface <see cref="IDeviceTypeTesterAsync"/>. 
    /// </summary>
    internal class DeviceTypeTesterAsync : IDeviceTypeTesterAsync
    {
        private readonly IDtmComponentAsync _dtmComponent;

        private readonly IEventAggregator _eventAggregator;

        private readonly OfflineParameterModel _offlineDataset;

        private readonly OnlineParameterModel _onlineDataset;

        private readonly Cynorix.Dtm.CommonComponent.Contract.IDtmLogger _logger;

        private readonly BusMappingModelBase _busMappingModelBase;

        /// <summary>
        /// This one list drives the online read, the comparison, the offline copy and the change
        /// notification, so adding an ID here affects all four. Each ID must exist as a string
        /// value parameter in both data sets, or the casts in CompareIdentificationData throw.
        /// </summary>
        private static readonly string[] IdentificationParameters = new[]
        {
            "SerialNumber",
            "EthernetMACAddress",
            "SoftwareVersion",
            "HardwareVersion"
        };

        /// <summary>
        /// Holds the differences the user cancelled in the last prompt, matched later by label and
        /// online value. It is null when nothing was denied, or when the last comparison matched or
        /// was accepted. It lives per instance, so it only suppresses repeated prompts from this
        /// tester.
        /// </summary>
        private IEnumerable<ComparisonDetails> _lastDeniedComparisonDetails;

        public DeviceTypeTesterAsync(
            IDtmComponentAsync dtmComponent,
            IEventAggregator eventAggregator,
            OfflineParameterModel offlineDataset,
            OnlineParameterModel onlineDataset,
            BusMappingModelBase busMappingModelBase)
        {
            _dtmComponent = dtmComponent;
            _eventAggregator = eventAggregator;
            _offlineDataset = offlineDataset;
            _onlineDataset = onlineDataset;
            _busMappingModelBase = busMappingModelBase;
            // The component logger is reused for the communication jobs and for the error logged
            // when reading the identification fails.
            _logger = _dtmComponent.Logger;
        }

        /// <returns>
        /// Returns <see cref="DeviceTypeCheckResult.CouldNotBeChecked"/>, if communication fails.
        /// Or <see cref="DeviceTypeCheckResult.UnsupportedDevice"/>, if the remote device is of a different type.
        /// Otherwise <see cref="DeviceTypeCheckResult.ExpectedDevice"/>.
        /// </returns>
        public async Task<DeviceTypeCheckResult> CheckDeviceTypeAsync(IDeviceConnection deviceConnection)
        {
            // The cast sits outside the try. A connection that is not a Modbus request/response
            // connection therefore throws InvalidCastException to the caller instead of yielding
            // CouldNotBeChecked.
            var modbusDeviceConnection =
                (IDeviceConnection<ModbusTransactionRequest, ModbusTransactionResponse>)deviceConnection;

            try
            {
                // The identity check runs first, so identification parameters of a foreign device
                // are never compared with or copied into the offline data.
                if (!await IsCorrectDeviceTypeAsync(modbusDeviceConnection).ConfigureAwait(false))
                {
                    // We do not throw here, because this error shall be handled separately.
                    return DeviceTypeCheckResult.UnsupportedDevice;
                }

                if (!await TrySyncDeviceIdentificationParametersAsync(modbusDeviceConnection).ConfigureAwait(false))
                {
                    // We do not throw here, because this error shall be handled separately.
                    return DeviceTypeCheckResult.UnsupportedDevice;
                }

                // The data format is only touched after the device has been accepted. Exceptions
                // here, like those from the sync step, end in the catch below.
                await FixDataFormatAsync(modbusDeviceConnection).ConfigureAwait(false);

                return DeviceTypeCheckResult.ExpectedDevice;
            }
            catch
            {
                // Any exception from the steps ends here, such as a failed communication job or a
                // failing cast in CompareIdentificationData. The exception is not logged.
                return DeviceTypeCheckResult.CouldNotBeChecked;
            }
        }

        private async Task FixDataFormatAsync(
            IDeviceConnection<ModbusTransactionRequest, ModbusTransactionResponse> deviceConnection)
        {
            // The read job fills this working copy. The write job below uses the same working
            // copy, so the value it writes is the one set on it.
            var dataSet = _onlineDataset.CreateWorkingCopy();

            var communicationJob = new CommunicationJobAsync<ModbusTransactionRequest, ModbusTransactionResponse>(_busMappingModelBase, dataSet, _logger);

            communicationJob.AddReadRequest(new ParameterReadRequest() { ParameterId = "ModbusProcessValueDataFormat" });

            await communicationJob.ExecuteAsync(deviceConnection, null, CancellationToken.None);

            // Only the value 1 triggers a change; 0 or any other value is left as it is.
            if (dataSet.ParameterAccess.GetParameterValue<int>("ModbusProcessValueDataFormat") == 1)
            {
                dataSet.ParameterAccess.SetParameterValue("ModbusProcessValueDataFormat", 0);

                var write = new CommunicationJobAsync<ModbusTransactionRequest, ModbusTransactionResponse>(_busMappingModelBase, dataSet, _logger);

                write.AddWriteRequest(new ParameterWriteRequest() { ParameterId = "ModbusProcessValueDataFormat" });

                await write.ExecuteAsync(deviceConnection, null, CancellationToken.None).ConfigureAwait(false);

                // Not awaited, so the check does not wait for the user to close the message box;
                // the component logger is passed along with the task.
                NotifyUserAboutDataFormatChangeAsync().FireAndForget(_dtmComponent.Logger);
            }
        }

        private Task NotifyUserAboutDataFormatChangeAsync()
        {
            var frameUi = _dtmComponent.FrameApplication.FrameUi;

            // Without a frame UI nothing is shown and a completed task is returned.
            if (frameUi != null)
            {
                return frameUi.ShowMessageBoxAsync(
                    BusinessLogicResources.InfoMessage_DataFormatChangedDevice_Message,
                    BusinessLogicResources.InfoMessage_DataFormatChangedDevice_Caption,
                    MessageBoxButton.OK,
                    MessageBoxImage.Information);
            }

            return Task.CompletedTask;
        }

        private async Task<bool> IsCorrectDeviceTypeAsync(IDeviceConnection<ModbusTransactionRequest, ModbusTransactionResponse> deviceConnection)
        {
            // TryReadDeviceIdentificationAsync catches communication exceptions and returns an
            // empty result, so this single retry also covers a thrown exception.
            var response = await TryReadDeviceIdentificationAsync(deviceConnection).ConfigureAwait(false);

            if (!response.ContainsValue)
            {
                // attempt communication once more
                response = await TryReadDeviceIdentificationAsync(deviceConnection).ConfigureAwait(false);

                if (!response.ContainsValue)
                {
                    return false;
                }
            }

            var value = response.Value;

            // Query according ModbusIdentificationObject in the response by ObjectId.
            var manufacturerName = value.ModbusIdentificationObjects.Find(o => o.ObjectId == 0x00);
            var productCode = value.ModbusIdentificationObjects.Find(o => o.ObjectId == 0x01);
            var serialNumber = value.ModbusIdentificationObjects.Find(o => o.ObjectId == 0x02);

            // A device that lacks any of the three objects counts as the wrong type, not as a
            // communication failure.
            if (manufacturerName is null || productCode is null || serialNumber is null)
            {
                return false;
            }

            // Object values are raw bytes decoded as ASCII. The comparisons below are exact,
            // case-sensitive string comparisons.
            Encoding encoding = Encoding.ASCII;
            // Query values in the ModbusIdentificationObject in bytes.
            var manufacturerNameValue = encoding.GetString(manufacturerName.ObjectValue);
            var productCodeValue = encoding.GetString(productCode.ObjectValue);
            var serialNumberValue = encoding.GetString(serialNumber.ObjectValue);

            // Verify identification data.
            var isExpectedSoftwareVersion = serialNumberValue.StartsWith("0.0.")
                                             ||    // 0.0.X (for the first 3 test devices)
                                                   // 1.0.0 (due to ADM at HW1.0)
                                                   serialNumberValue.StartsWith("1.0.0");    

            return manufacturerNameValue == "Telsarel"
                   && productCodeValue == "1510370000"    // 1510370000 for ACT20C-GWT1 devices
                   && isExpectedSoftwareVersion;
        }

        private async Task<Result<ModbusReadDeviceIdentificationResponse>> TryReadDeviceIdentificationAsync(
            IDeviceConnection<ModbusTransactionRequest, ModbusTransactionResponse> deviceConnection)
        {
            var request = new ModbusReadDeviceIdentificationRequest(1, 0);
            try
            {
                // Result type of ModbusReadDeviceIdentification is ModbusReadDeviceIdentificationResponse
                var responses = await deviceConnection.CommunicationRequestAsync(new[] { request }, CancellationToken.None).ConfigureAwait(false);
                var response = responses.ToArray();

                // One request must produce exactly one response; zero or several responses give an
                // empty result.
                if (response.Length != 1)
                {
                    return Result<ModbusReadDeviceIdentificationResponse>.Empty;
                }

                // A response of another type, or one carrying ErrorInformation, counts as no
                // value. The returned message converts implicitly to the Result type.
                if (response[0] is ModbusReadDeviceIdentificationResponse message && message.ErrorInformation is null)
                {
                    return message;
                }

                return Result<ModbusReadDeviceIdentificationResponse>.Empty;
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown; execution falls through to the empty
                // result.
                _logger.LogError(this, ex, "Exception occured when trying to read device identification.");
            }

            return Result<ModbusReadDeviceIdentificationResponse>.Empty;
        }

        private async Task<bool> TrySyncDeviceIdentificationParametersAsync(
            IDeviceConnection<ModbusTransactionRequest, ModbusTransactionResponse> deviceConnection)
        {
            // The device values are read first, so the comparison below sees the device's current
            // identification.
            await UpdateOnlineIdentificationDataAsync(deviceConnection).ConfigureAwait(false);

            var result = CompareIdentificationData();
            // When nothing differs, any earlier denial is dropped, so a later mismatch prompts the
            // user again.
            if (!result.IsDifferent)
            {
                // Need to reset here, because offline/online data sets might get changed
                _lastDeniedComparisonDetails = null;

                return true;
            }

            // Short-circuits past the prompt when every differing offline value is null or empty.
            // Example: the offline IDs are all empty and the device reports serial "4711";
            // OfflineDataIsEmpty is true and the values are copied without asking.
            bool isCorrectDevice = OfflineDataIsEmpty(result.Details) ||
                                   await OfflineDataUpdateIsAllowedAsync(result.Details).ConfigureAwait(false);

            if (isCorrectDevice)
            {
                SyncOfflineIdentificationData();

                return true;
            }

            // A rejected difference makes CheckDeviceTypeAsync report UnsupportedDevice.
            return false;
        }

        private bool OfflineDataIsEmpty(IEnumerable<ComparisonDetails> details)
            => details.All(comparisonDetails => string.IsNullOrEmpty(comparisonDetails.ValueInInstanceDataSet));

        private async Task<bool> OfflineDataUpdateIsAllowedAsync(IEnumerable<ComparisonDetails> details)
        {
            // The details are materialized so they can be enumerated several times and stored as
            // the denial record.
            var comparisonDetails = details as IList<ComparisonDetails> ?? details.ToList();
            // The prompt is skipped when every new difference has a denied entry with the same
            // label and online value; offline values are not compared. Example: the user cancelled
            // for online serial "A". A later check seeing "A" returns false without a dialog,
            // while serial "B" prompts again.
            if (_lastDeniedComparisonDetails is not null &&
                comparisonDetails.All(newComparisonDetails => _lastDeniedComparisonDetails.Any(oldComparisonDetails =>
                                                                                                newComparisonDetails.Label == oldComparisonDetails.Label &&
                                                                                                newComparisonDetails.ValueInReference == oldComparisonDetails.ValueInReference)))
            {
                // previously denied device for the current device slot
                return false;
            }

            // Each difference becomes one line with label, offline value and online value, filled
            // into the message format resource.
            string detailsText = string.Join(Environment.NewLine,
                                           comparisonDetails.Select(
                                               item => string.Format(UserMessages.MessageBox_DifferentDevice_ChangeDetail,
                                                                     item.Label,
                                                                     item.ValueInInstanceDataSet,
                                                                     item.ValueInReference)));
            var frameUi = _dtmComponent.FrameApplication.FrameUi;

            if (frameUi is not null)
            {
                var messageBoxResult = await frameUi.ShowMessageBoxAsync(
                                                        string.Format(UserMessages.MessageBox_DifferentDevice_Content, detailsText),
                                                        UserMessages.MessageBox_DifferentDevice_Caption,
                                                        MessageBoxButton.OKCancel)
                                                    .ConfigureAwait(false);

                // Any result other than OK, such as Cancel or closing the box, records the
                // differences as denied.
                if (messageBoxResult != MessageBoxResult.OK)
                {
                    _lastDeniedComparisonDetails = comparisonDetails;

                    return false;
                }
            }

            // Reached when the user pressed OK, or when there is no frame UI; in that case the
            // update is allowed without asking.
            _lastDeniedComparisonDetails = null;

            return true;
        }

        private void SyncOfflineIdentificationData()
        {
            // Changes go into an offline working copy first and only become part of the offline
            // model through CommitChanges.
            var dataSet = _offlineDataset.CreateWorkingCopy();

            var offlineParameterAccess = dataSet.ParameterAccess;
            var onlineParameterAccess = _onlineDataset.ParameterAccess;

            foreach (string identificationParameter in IdentificationParameters)
            {
                var paramOnline = (OnlineValueParameter)onlineParameterAccess.GetParameter(identificationParameter);
                var paramOffline = (OfflineValueParameter)offlineParameterAccess.GetParameter(identificationParameter);

                // Values are copied through the non-generic parameter types, so no type conversion
                // happens here.
                paramOffline.SetValue(paramOnline.GetValue());
            }

            dataSet.CommitChanges();

            // Saving into the component's Dataset follows the commit. The event afterwards reports
            // all four IDs as changed in the offline data source, even those whose values were
            // equal.
            _offlineDataset.Save(_dtmComponent.Dataset, true);

            _eventAggregator.OnParameterChanged(IdentificationParameters, SydaRio.DtmManager.ParameterExposure.DataSource.Offline, true, true, false);
        }

        private ComparisonResult CompareIdentificationData()
        {
            var offlineDataSet = _offlineDataset.ParameterAccess;
            var onlineDataSet = _onlineDataset.ParameterAccess;

            // Builds one detail per ID from the offline label, the offline value and the online
            // value, keeping only pairs whose strings differ.
            var comparisonDetails = IdentificationParameters.Select(parameterId =>
                                                                    {
                                                                        var paramOffline = (OfflineValueParameter<string>)offlineDataSet.GetParameter(parameterId);
                                                                        var paramOnline = (OnlineValueParameter<string>)onlineDataSet.GetParameter(parameterId);

                                                                        return new ComparisonDetails(paramOffline.Label.ConstantValue,
                                                                                                     paramOffline.Value,
                                                                                                     paramOnline.Value);
                                                                    })
                                                            .Where(details => details.ValueInInstanceDataSet != details.ValueInReference)
                                                            .ToList();
            // IsDifferent is true only when at least one detail exists; the details are then
            // handed over as an FdtList.
            if (comparisonDetails.Any())
            {
                var details = new FdtList<ComparisonDetails>();
                details.AddRange(comparisonDetails);

                return new ComparisonResult(true) { Details = details };
            }

            return new ComparisonResult(false);
        }

        /// <summary>
        /// Updates online data with current identification data available on device.
        /// </summary>
        private Task UpdateOnlineIdentificationDataAsync(
            IDeviceConnection<ModbusTransactionRequest, ModbusTransactionResponse> deviceConnection)
        {
            // Each call uses a fresh online working copy, and one job reads all four IDs in a
            // single execution.
            var dataSet = _onlineDataset.CreateWorkingCopy();

            var communicationJob = new CommunicationJobAsync<ModbusTransactionRequest, ModbusTransactionResponse>(_busMappingModelBase, dataSet, _logger);

            foreach (string identificationParameter in IdentificationParameters)
            {
                communicationJob.AddReadRequest(new ParameterReadRequest() { ParameterId = identificationParameter });
            }

            // The task is returned rather than awaited here, so communication exceptions surface
            // at the await in TrySyncDeviceIdentificationParametersAsync.
            return communicationJob.ExecuteAsync(deviceConnection, null, CancellationToken.None);
        }
    }
}
