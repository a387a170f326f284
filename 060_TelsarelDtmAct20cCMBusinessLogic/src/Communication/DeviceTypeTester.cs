/*
 * Decides whether a connected CANopen device matches the active device type and brings its
 * identification values into the offline dataset. CheckDeviceTypeAsync first reads two strings
 * from the device by SDO upload and matches them against regex patterns chosen by the active type.
 * It then reads the SerialNumber and HardwareVersion parameters into the online dataset and
 * compares them with the offline values. Differences are copied offline without asking when every
 * differing offline value is empty, and otherwise only after the user confirms in a message box. A
 * declined set of differences is kept between calls, so the same device is rejected again without
 * a second prompt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.Comparison;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using Telsarel.CANopen.DataTypes.Communication;
using Telsarel.Dtm.Act20cCM.Configuration;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.Resources;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic.Communication
{
    internal class DeviceTypeTester : IDeviceTypeTesterAsync
    {
        /// <summary>
        /// Parameter ids read, compared, copied and reported in this order by every identification
        /// step below; the code casts each one to a string-typed value parameter.
        /// </summary>
        private static readonly string[] IdentificationParameters = {"SerialNumber", "HardwareVersion"};

        private readonly SydaRio.DtmManager.Parameter.Model.OfflineParameterModel _offlineDataset;
        private readonly SydaRio.DtmManager.Parameter.Model.OnlineParameterModel _onlineDataset;
        private readonly IEventAggregator _eventAggregator;
        private readonly BusMappingModelBase _busMappingModel;
        private readonly Guid _activeDeviceType;
        /// <summary>
        /// State kept across checks: the differences the user last declined, or null when nothing
        /// is declined or the last check matched or was accepted.
        /// </summary>
        private IEnumerable<ComparisonDetails> _lastDeniedComparisonDetails;
        private readonly IDtmComponentAsync _dtmComponent;

        /// <summary>
        /// Stores the dependencies as given, without null checks; the active device type must be
        /// one of the three ids handled in IsCorrectDeviceTypeAsync.
        /// </summary>
        public DeviceTypeTester(SydaRio.DtmManager.Parameter.Model.OfflineParameterModel offlineDataset,
                                SydaRio.DtmManager.Parameter.Model.OnlineParameterModel onlineDataset,
                                IEventAggregator eventAggregator,
                                BusMappingModelBase busMappingModel,
                                Guid activeDeviceType, IDtmComponentAsync dtmComponent)
        {
            _offlineDataset = offlineDataset;
            _onlineDataset = onlineDataset;
            _eventAggregator = eventAggregator;
            _busMappingModel = busMappingModel;
            _activeDeviceType = activeDeviceType;
            _dtmComponent = dtmComponent;
        }

        #region IDeviceTypeTester Implementation

        public async Task<DeviceTypeCheckResult> CheckDeviceTypeAsync(IDeviceConnection deviceConnection)
        {
            // The cast runs outside the try, so a connection of any other request/response type
            // throws to the caller instead of giving CheckError.
            var typedConnection = (IDeviceConnection<CanOpenTransactionRequest, CanOpenTransactionResponse>) deviceConnection;

            try
            {
                // The name and version check runs first, so identification parameters are only
                // read and synced from a device of the right type.
                if(!await IsCorrectDeviceTypeAsync(typedConnection).ConfigureAwait(false))
                    return DeviceTypeCheckResult.Unsupported;

                if (!await TrySyncDeviceIdentificationParametersAsync(typedConnection).ConfigureAwait(false))
                    return DeviceTypeCheckResult.Unsupported;

                return DeviceTypeCheckResult.Supported;
            }
            catch
            {
                // Error case since errors should not happen
                return DeviceTypeCheckResult.CheckError;
            }
        }

        /// <summary>
        /// Checks the device type based on the device name and the version stored on the connected device.
        /// </summary>
        private async Task<bool> IsCorrectDeviceTypeAsync(IDeviceConnection<CanOpenTransactionRequest, CanOpenTransactionResponse> connection)
        {
            string expectedDeviceName;
            string expectedVersion;
            if (_activeDeviceType == Constants.Cmt10DeviceTypeId)
            {
                expectedDeviceName = "^ACT20C-CMT-10-AO-RC-.+$";
                expectedVersion = "^[1-2]\\.[0-9]+\\.[0-9]+$";
            }
            else if (_activeDeviceType == Constants.Cml10DeviceTypeId)
            {
                expectedDeviceName = "^ACT20C-CML-10-AO-RC-.+$";
                expectedVersion = "^1\\.0\\.[0-9]+$";
            }
            else if (_activeDeviceType == Constants.Cmt60DeviceTypeId)
            {
                expectedDeviceName = "^ACT20C-CMT-60-AO-RC-.+$";
                expectedVersion = "^[1-2]\\.[0-9]+\\.[0-9]+$";
            }
            else
            {
                // Thrown inside CheckDeviceTypeAsync's try, so an unknown type id ends as
                // CheckError rather than Unsupported.
                throw new NotSupportedException("Unknown device type");
            }

            // Both strings are read with a 32-byte length and must each match their pattern in
            // full, since the patterns are anchored with ^ and $.
            var deviceName = await ReadStringAsync(connection, 0x1008, 0, 32).ConfigureAwait(false);
            var softwareVersion = await ReadStringAsync(connection, 0x1009, 0, 32).ConfigureAwait(false);

            // Example: for the CML-10 type, a version of "1.0.7" passes and "1.1.0" fails, while
            // the CMT types accept any three-part version with a major of 1 or 2, such as
            // "2.3.10".
            return Regex.IsMatch(deviceName, expectedDeviceName)
                     && Regex.IsMatch(softwareVersion, expectedVersion);
        }

        private async Task<string> ReadStringAsync(IDeviceConnection<CanOpenTransactionRequest, CanOpenTransactionResponse> connection, ushort index, byte subIndex, byte length)
        {
            var request = new CanOpenSdoUploadRequest(index, subIndex, length, 0x00, 0x50);
            var response = await connection.CommunicationRequestAsync(request, System.Threading.CancellationToken.None).ConfigureAwait(false);
            // A response of another type makes this cast throw, which the caller turns into
            // CheckError.
            var responseStruct = (CanOpenSdoUploadResponse) response;
            // The whole SDO payload is decoded as ASCII, without trimming.
            return Encoding.ASCII.GetString(responseStruct.SdoData);
        }

        private async Task<bool> TrySyncDeviceIdentificationParametersAsync(IDeviceConnection<CanOpenTransactionRequest, CanOpenTransactionResponse> connection)
        {
            // The read must finish before comparing, because CompareIdentificationData takes its
            // online values from _onlineDataset.
            await UpdateOnlineIdentificationDataAsync(connection).ConfigureAwait(false);

            var comparisonResult = CompareIdentificationData();
            if (!comparisonResult.IsDifferent)
            {
                // A match clears the remembered denial, so a later mismatch prompts the user
                // again.
                _lastDeniedComparisonDetails = null;
                return true;
            }

            // Example: offline SerialNumber "" and HardwareVersion "" against online "1234" and
            // "2" gives two differing entries, both with empty instance values, so they are synced
            // without a prompt.
            var syncOfflineData = OfflineDataIsEmpty(comparisonResult.Details);

            if(!syncOfflineData)
                syncOfflineData = await OfflineDataUpdateIsAllowedAsync(comparisonResult.Details).ConfigureAwait(false);

            if (syncOfflineData)
            {
                SyncOfflineIdentificationData();
                return true;
            }

            return false;
        }

        #endregion

        #region Offline/Online data comparison helper methods

        private Task UpdateOnlineIdentificationDataAsync(IDeviceConnection<CanOpenTransactionRequest, CanOpenTransactionResponse> connection)
        {
            var onlineDataSetWorkingCopy = _onlineDataset.CreateWorkingCopy();

            var communicationJob = new CommunicationJobAsync<CanOpenTransactionRequest, CanOpenTransactionResponse>(_busMappingModel, onlineDataSetWorkingCopy, _dtmComponent.Logger);

            foreach (var parameterId in IdentificationParameters)
            {
                communicationJob.AddReadRequest(new ParameterReadRequest { ParameterId = parameterId });
            }

            // The task is returned without awaiting, so read failures surface in the caller's
            // await.
            return communicationJob.ExecuteAsync(connection, null, System.Threading.CancellationToken.None);
        }

        private ComparisonResult CompareIdentificationData()
        {
            var offlineDataSet = _offlineDataset.ParameterAccess;
            var onlineDataSet = _onlineDataset.ParameterAccess;

            // Compare the offline values with the online values
            var differingDetails = IdentificationParameters.Select(parameterId =>
            {
                var offlineDataSetValue = (SydaRio.DtmManager.Parameter.Types.Offline.OfflineValueParameter<string>)offlineDataSet.GetParameter(parameterId);
                var onlineDataSetValue  = (SydaRio.DtmManager.Parameter.Types.Online.OnlineValueParameter<string>)onlineDataSet.GetParameter(parameterId);

                // The label comes from the offline parameter's constant label text.
                return new ComparisonDetails(offlineDataSetValue.Label.ConstantValue, offlineDataSetValue.Value, onlineDataSetValue.Value);
            })
            .Where(details => details.ValueInInstanceDataSet != details.ValueInReference)
            .ToList();

            if (differingDetails.Any())
            {
                var detailsAsFdtList = new FdtList<ComparisonDetails>();
                detailsAsFdtList.AddRange(differingDetails);
                // A result marked as different always carries at least one detail, which
                // OfflineDataIsEmpty and OfflineDataUpdateIsAllowedAsync rely on.
                return new ComparisonResult(true) { Details = detailsAsFdtList };
            }

            return new ComparisonResult(false);
        }

        private bool OfflineDataIsEmpty(IEnumerable<ComparisonDetails> details)
        {
            // True only when every differing entry has a null or empty ValueInInstanceDataSet.
            return details.All(comparisonDetails => string.IsNullOrEmpty(comparisonDetails.ValueInInstanceDataSet));
        }

        private async Task<bool> OfflineDataUpdateIsAllowedAsync(IEnumerable<ComparisonDetails> details)
        {
            // Materialised once because the details are enumerated several times and may be
            // stored.
            var comparisonDetails = details as IList<ComparisonDetails> ?? details.ToList();

            // Only ask for confirmation if the changed parameters are different to the paramters that have been answered with denied before
            if (_lastDeniedComparisonDetails != null && comparisonDetails.All(newComparisonDetails =>
                _lastDeniedComparisonDetails.Any(oldComparisonDetails =>
                    newComparisonDetails.Label == oldComparisonDetails.Label
                    && newComparisonDetails.ValueInReference == oldComparisonDetails.ValueInReference)))
            {
                return false;
            }

            // Without a frame UI there is nobody to ask, so the update counts as allowed.
            if (_dtmComponent.FrameApplication.FrameUi != null)
            {
                var changedParameters = string.Join(Environment.NewLine, comparisonDetails.Select(item => string.Format(UserMessages.MessageBox_DifferentDevice_ChangeDetail, item.Label, item.ValueInInstanceDataSet, item.ValueInReference)));

                var result = await _dtmComponent.FrameApplication.FrameUi
                                                .ShowMessageBoxAsync(string.Format(UserMessages.MessageBox_DifferentDevice_Content, changedParameters), UserMessages.MessageBox_DifferentDevice_Caption, MessageBoxButton.OKCancel).ConfigureAwait(false);

                if (result != MessageBoxResult.OK)
                {
                    // Remembered so the next check with the same reference values skips the
                    // prompt.
                    _lastDeniedComparisonDetails = comparisonDetails;
                    return false;
                }
            }

            _lastDeniedComparisonDetails = null;

            return true;
        }

        private void SyncOfflineIdentificationData()
        {
            // Changes go through a working copy and are only applied to the offline dataset by
            // CommitChanges.
            var offlineDataSetWorkingCopy = (IWorkingCopy) _offlineDataset.CreateWorkingCopy();

            var offlineDataSet = offlineDataSetWorkingCopy.ParameterAccess;
            var onlineDataSet = _onlineDataset.ParameterAccess;

            foreach (var parameterId in IdentificationParameters)
            {
                var onlineParameter = (SydaRio.DtmManager.Parameter.Types.Online.OnlineValueParameter)onlineDataSet.GetParameter(parameterId);
                var offlineParameter = (SydaRio.DtmManager.Parameter.Types.Offline.OfflineValueParameter)offlineDataSet.GetParameter(parameterId);

                // Copies the raw online value into the offline parameter of the same id.
                offlineParameter.SetValue(onlineParameter.GetValue());
            }

            offlineDataSetWorkingCopy.CommitChanges();

            // Save the Params after connect to all level 
            _offlineDataset.Save(_dtmComponent.Dataset, true);

            // Raised after saving, so listeners see the committed offline values for both
            // identification parameters.
            _eventAggregator.OnParameterChanged(IdentificationParameters, SydaRio.DtmManager.ParameterExposure.DataSource.Offline, true, true, false);
        }

        #endregion
    }
}
