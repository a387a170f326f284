/*
 * Wraps the shared DeviceCommunication for this device and adds the steps that writes and reads
 * need here. Every write first derives raw alarm values from the scaled alarm settings in the
 * online dataset and queues them with the requested parameters. It then writes everything and
 * finally triggers ReloadFromEEPROM as a separate write. Every read adds the calibration, raw
 * alarm and sensor type parameters whenever an alarm trip or the input value is requested, and
 * afterwards clears the insecure mark on the order number. All public methods run under one lock,
 * so reads and writes through this instance never overlap.
 */
using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.FdtIntegration;
using Fdt.Frame.AuditTrail;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types.Online;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.TorteVo.Shared;
using Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations;

namespace Telsarel.Dtm.TorteVo.BusinessLogic.Communication
{
    /// <summary>
    ///     This class is used by the business logic to communicate with the device.
    /// </summary>
    public class TorteVoDeviceCommunication : IDeviceCommunication
    {
        /// <summary>
        /// Does the actual parameter transfer; this class only prepares the parameter lists and
        /// online values around it.
        /// </summary>
        private readonly DeviceCommunication _deviceCommunication;

        /// <summary>
        /// The device model
        /// </summary>
        private readonly DeviceModelBase _deviceModel;

        /// <summary>
        /// Shared by all public methods; HandleChangedParameters takes it through
        /// WriteParametersToDevice, and the private helpers run inside it.
        /// </summary>
        private readonly object _lock = new object();

        public TorteVoDeviceCommunication(DeviceModelBase deviceModelBase)
        {
            // The model is cast to the common business-logic DeviceModelBase; an instance of any
            // other type fails here with InvalidCastException.
            _deviceCommunication = new DeviceCommunication((Telsarel.Dtm.Common.BusinessLogic.DeviceModelBase)deviceModelBase);
            _deviceModel = deviceModelBase;
        }

        public void WriteParametersToDevice(
            IEnumerable<string> parameterIds,
            IWorkingCopy onlineWorkingCopy)
        {
            lock (_lock)
            {
                // Committed first, so the working copy's edits are in place before raw values are
                // derived and the parameters are sent.
                onlineWorkingCopy.CommitChanges();
                WriteParameters(parameterIds);
            }
        }

        /// <summary>
        /// The common handlers hand on the parameters the user changed: they are written as above.
        /// </summary>
        public void HandleChangedParameters(IList<string> changedParameterIds, IWorkingCopy changedWorkingCopy, ResourceToken description)
        {
            // The description token is not passed on.
            WriteParametersToDevice(changedParameterIds, changedWorkingCopy);
        }

        public IEnumerable<string> WriteParametersToDevice(IList<ParameterDescription> parameterDescriptions, ResourceToken description)
        {
            lock (_lock)
            {
                // Only the parameter names are used, and the description token is not passed on.
                // The returned list holds just the requested names, not the raw alarm parameters
                // added during the write.
                var parameterIds = parameterDescriptions.Select(parameter => parameter.Name).ToList();
                WriteParameters(parameterIds);
                return parameterIds;
            }
        }

        public IEnumerable<string> ReadParametersFromDevice(IEnumerable<string> parameterIds)
        {
            lock (_lock)
            {
                // Copied into a list so the required parameters can be appended without touching
                // the caller's sequence.
                var parametersToRead = parameterIds.ToList();
                AddRequiredReadRequests(parametersToRead);
                // Distinct drops names requested twice, for example when the caller already asked
                // for SensorType and it was appended again above.
                var readParameterIds = _deviceCommunication.ReadParametersFromDevice(parametersToRead.Distinct());

                // Mark the order number as secure to avoid update issues
                var dpaRelaisOnlineOrderNumberParameter =
                    ((OnlineValueParameter<string>)
                        _deviceModel.OnlineDataset.ParameterAccess.GetParameter("OrderNumber"));
                // This happens after each read, whichever parameters were asked for. The parameter
                // must be an OnlineValueParameter<string>, or the cast throws.
                dpaRelaisOnlineOrderNumberParameter.IsInsecure = false;
                return readParameterIds;
            }
        }

        private void WriteParameters(IEnumerable<string> parameterIds)
        {
            // A fresh list, so the raw parameters added below never appear in the caller's
            // collection.
            var parametersToWrite = new List<string>(parameterIds);
            // if alarm parameters are modified, raw values needs to be written
            UpdateRawValues(parametersToWrite);
            // One write carries both the requested and the derived raw parameters; the reload
            // request follows as a write of its own.
            _deviceCommunication.WriteParametersToDevice(_deviceCommunication.CreateParameterDescriptions(parametersToWrite), null);
            RebootDevice();
        }

        private void AddRequiredReadRequests(ICollection<string> parametersToRead)
        {
            // Any one of the three names brings in the whole set; otherwise the list is left
            // unchanged.
            if (parametersToRead.Contains("Alarm1Trip") || parametersToRead.Contains("Alarm2Trip") ||
                parametersToRead.Contains("InputValue"))
            {
                // Calibration data needed for these values
                parametersToRead.Add("RawInputValue");

                parametersToRead.Add("CalData300V");
                parametersToRead.Add("CalData5A");
                parametersToRead.Add("CalData25mA");
                parametersToRead.Add("CalData12kOhm");
                parametersToRead.Add("CalData1k5Ohm");
                parametersToRead.Add("CalData750Ohm");
                parametersToRead.Add("CalData30V");
                parametersToRead.Add("CalData600mV");
                parametersToRead.Add("CalData150mV");

                parametersToRead.Add("Alarm1ResetRaw");
                parametersToRead.Add("Alarm1TripRaw");
                parametersToRead.Add("Alarm2ResetRaw");
                parametersToRead.Add("Alarm2TripRaw");

                parametersToRead.Add("SensorType");
            }
        }

        private void UpdateRawValues(ICollection<string> parametersToWrite)
        {
            // clone all scaled value in a flat structure
            var parameters = ((OnlineDataset) _deviceModel.OnlineDataset).ParameterAccess.AllParameters.Cast<ParameterCore>().ToList();

            // sensortype
            var sensorType = (SignalTypes)parameters.GetParameterValue<int>("SensorType");
            // The sensor type, stored as an int and cast to SignalTypes, selects the single
            // conversion used for both alarms.
            var sensorConversion = SensorDataConversionFactory.GetSensorTypeDataConversion(sensorType);

            // Retrieve Calibration Data
            var calData = parameters.GetParameterValue<uint>("CalData");

            // The alarm type is the same for both alarms
            var alarmType = parameters.GetParameterValue<AlarmTypes>("Alarm1Type");

            // Set trip and reset raw values for alarm 1
            if (alarmType == AlarmTypes.Low || alarmType == AlarmTypes.High)
            {
                var alarm1Trip = parameters.GetParameterValue<float>("Alarm1Trip");
                var alarm1Hysteresis = parameters.GetParameterValue<float>("Alarm1Hysteresis");
                // The trip point is converted directly, while the reset point is first computed in
                // scaled units and then converted, so the hysteresis is applied before scaling.
                var alarm1TripRaw = sensorConversion.ScaleToRawValue(alarm1Trip, sensorType, calData);

                var alarm1Reset = 0.0f;
                // For example, a trip of 50 and a hysteresis of 2 give a reset of 48 for a low
                // alarm and 52 for a high alarm, each then scaled to raw.
                if (alarmType == AlarmTypes.Low) // Low level
                {
                    alarm1Reset = alarm1Trip - alarm1Hysteresis;
                }
                else // high level
                {
                    alarm1Reset = alarm1Trip + alarm1Hysteresis;
                }
                var alarm1ResetRaw = sensorConversion.ScaleToRawValue(alarm1Reset, sensorType, calData);

                var dpaRelaisOnlineSensorAlarm1TripParameter =
                    (OnlineValueParameter<uint>) _deviceModel.OnlineDataset.ParameterAccess.GetParameter("Alarm1TripRaw");
                dpaRelaisOnlineSensorAlarm1TripParameter.SetValue(alarm1TripRaw);
                // Queued for the write whether or not the raw value changed.
                parametersToWrite.Add("Alarm1TripRaw");

                var dpaRelaisOnlineSensorAlarm1ResetParameter =
                    (OnlineValueParameter<uint>)
                        _deviceModel.OnlineDataset.ParameterAccess.GetParameter("Alarm1ResetRaw");
                dpaRelaisOnlineSensorAlarm1ResetParameter.SetValue(alarm1ResetRaw);
                parametersToWrite.Add("Alarm1ResetRaw");
            }
            else // Window or potential-free alarm
            {
                // windows alarm
                var alarm1High = parameters.GetParameterValue<float>("Alarm1High");
                var alarm1Low = parameters.GetParameterValue<float>("Alarm1Low");
                // In the window case the hysteresis is half the raw window, so the raw trip value
                // is its midpoint. Raw limits of 1000 and 600 give a hysteresis of 200 and a trip
                // of 800.
                var alarm1HighRaw = sensorConversion.ScaleToRawValue(alarm1High, sensorType, calData);
                var alarm1LowRaw = sensorConversion.ScaleToRawValue(alarm1Low, sensorType, calData);
                float alarm1Hysteresis = (alarm1HighRaw - alarm1LowRaw)/2;
                var alarm1TripRaw = alarm1HighRaw - alarm1Hysteresis;

                var dpaRelaisOnlineSensorAlarm1TripParameter =
                    (OnlineValueParameter<uint>) _deviceModel.OnlineDataset.ParameterAccess.GetParameter("Alarm1TripRaw");
                dpaRelaisOnlineSensorAlarm1TripParameter.SetValue(alarm1TripRaw);
                parametersToWrite.Add("Alarm1TripRaw");

                var dpaRelaisOnlineSensorAlarm1ResetParameter =
                    (OnlineValueParameter<uint>)
                        _deviceModel.OnlineDataset.ParameterAccess.GetParameter("Alarm1ResetRaw");
                // The raw low limit itself becomes the reset point, 600 in the example above.
                dpaRelaisOnlineSensorAlarm1ResetParameter.SetValue(alarm1LowRaw);
                parametersToWrite.Add("Alarm1ResetRaw");
            }

            // Set trip and reset raw values for alarm 2
            // ---------------------------------------------
            alarmType = parameters.GetParameterValue<AlarmTypes>("Alarm2Type");

            // Alarm 2 follows the same rules as alarm 1, using its own type, limits and
            // hysteresis.
            if (alarmType == AlarmTypes.Low || alarmType == AlarmTypes.High)
            {
                var alarm2Trip = parameters.GetParameterValue<float>("Alarm2Trip");
                var alarm2Hysteresis = parameters.GetParameterValue<float>("Alarm2Hysteresis");
                var alarm2TripRaw = sensorConversion.ScaleToRawValue(alarm2Trip, sensorType, calData);
                var alarm2HysteresisRaw = sensorConversion.ScaleToRawValue(alarm2Hysteresis, sensorType, calData);

                var alarm2Reset = 0.0f;
                if (alarmType == AlarmTypes.Low) // Low level
                {
                    alarm2Reset = alarm2Trip - alarm2Hysteresis;
                }
                else // high level
                {
                    alarm2Reset = alarm2Trip + alarm2Hysteresis;
                }
                var alarm2ResetRaw = sensorConversion.ScaleToRawValue(alarm2Reset, sensorType, calData);

                var dpaRelaisOnlineSensorAlarm2TripParameter =
                    (OnlineValueParameter<uint>) _deviceModel.OnlineDataset.ParameterAccess.GetParameter("Alarm2TripRaw");
                dpaRelaisOnlineSensorAlarm2TripParameter.SetValue(alarm2TripRaw);
                parametersToWrite.Add("Alarm2TripRaw");

                var dpaRelaisOnlineSensorAlarm2ResetParameter =
                    (OnlineValueParameter<uint>)
                        _deviceModel.OnlineDataset.ParameterAccess.GetParameter("Alarm2ResetRaw");
                dpaRelaisOnlineSensorAlarm2ResetParameter.SetValue(alarm2ResetRaw);
                parametersToWrite.Add("Alarm2ResetRaw");
            }
            else // Window or potential-free alarm
            {
                // windows alarm
                var alarm2High = parameters.GetParameterValue<float>("Alarm2High");
                var alarm2Low = parameters.GetParameterValue<float>("Alarm2Low");
                var alarm2HighRaw = sensorConversion.ScaleToRawValue(alarm2High, sensorType, calData);
                var alarm2LowRaw = sensorConversion.ScaleToRawValue(alarm2Low, sensorType, calData);
                float alarm2Hysteresis = (alarm2HighRaw - alarm2LowRaw)/2;
                var alarm2TripRaw = alarm2HighRaw - alarm2Hysteresis;

                var dpaRelaisOnlineSensorAlarm2TripParameter =
                    (OnlineValueParameter<uint>) _deviceModel.OnlineDataset.ParameterAccess.GetParameter("Alarm2TripRaw");
                dpaRelaisOnlineSensorAlarm2TripParameter.SetValue(alarm2TripRaw);
                parametersToWrite.Add("Alarm2TripRaw");

                var dpaRelaisOnlineSensorAlarm2ResetParameter =
                    (OnlineValueParameter<uint>)
                        _deviceModel.OnlineDataset.ParameterAccess.GetParameter("Alarm2ResetRaw");
                dpaRelaisOnlineSensorAlarm2ResetParameter.SetValue(alarm2LowRaw);
                parametersToWrite.Add("Alarm2ResetRaw");
            }
        }

        /// <summary>
        /// Sets the raw parameter to the converted value and queues it every time, even when the
        /// online value already matches. The scaled value is passed in rather than looked up by id.
        /// </summary>
        private void AddWriteRequestForRawValue_New(ICollection<string> parametersToWrite,
            IEnumerable<ParameterCore> parameters, uint calData,
            SignalTypes sensorType, float scaledParameterValue, string rawParameterId)
        {
            // Conversion logic for sensors is available in SensorConversionInterface implementation
            //  SensorDataConversionFactory creates a reference to the SensorConversionInterface implementation which has logic for each sensor type.
            var sensorConversion = SensorDataConversionFactory.GetSensorTypeDataConversion(sensorType);
            var rawValue = sensorConversion.ScaleToRawValue(scaledParameterValue, sensorType, calData);
            var rawParameter = (OnlineValueParameter<uint>) _deviceModel.OnlineDataset.ParameterAccess.GetParameter(rawParameterId);
            _ = rawParameter.Value;
            rawParameter.SetValue(rawValue);
            parametersToWrite.Add(rawParameterId);
        }

        /// <summary>
        /// Adds a raw value parameter to the list of parameters to write.
        /// </summary>
        /// <param name="parametersToWrite">The parameter to write.</param>
        /// <param name="calData">The calibration data used for the scaling.</param>
        /// <param name="sensorType">The type of the sensor.</param>
        /// <param name="scaledParameterId">The scaled parameter to read.</param>
        /// <param name="rawParameterId">The raw parameter id to write.</param>
        /// <param name="parameters">Parameter values List</param>
        private void AddWriteRequestForRawValue(ICollection<string> parametersToWrite,
            IEnumerable<ParameterCore> parameters, uint calData,
            SignalTypes sensorType, string scaledParameterId, string rawParameterId)
        {
            // Get the current online data conversion instance
            var conversionInterface = SensorDataConversionFactory.GetSensorTypeDataConversion(sensorType);

            // Scale the raw value and write it to the device
            var scaledParameterValue = parameters.GetParameterValue<float>(scaledParameterId);
            var rawValue = conversionInterface.ScaleToRawValue(scaledParameterValue, sensorType, calData);

            // The raw parameter must be an OnlineValueParameter<uint>, or the cast throws.
            var rawParameter = (OnlineValueParameter<uint>)_deviceModel.OnlineDataset.ParameterAccess.GetParameter(rawParameterId);
            var onlineDataValue = rawParameter.Value;

            // The raw parameter is queued only when the converted value differs from the current
            // online value; a computed 812 against an online 812 adds nothing.
            if (rawValue != onlineDataValue)
            {
                rawParameter.SetValue(rawValue);
                parametersToWrite.Add(rawParameterId);
            }
        }

        /// <summary>
        ///     Resets the device
        /// </summary>
        /// <exception cref="Fdt.FdtException">
        ///     An unknown error occured during the communication.
        /// </exception>
        /// <exception cref="Fdt.FdtTimeoutException">
        ///     The communication has been interrupted by a timeout.
        /// </exception>
        /// <exception cref="Fdt.FdtCommunicationErrorException">
        ///     A free specified communications error occured.
        /// </exception>
        /// <exception cref="Fdt.FdtCommunicationCanceledException">
        ///     The communication was aborted, i.e. aborted by the user.
        /// </exception>
        private void RebootDevice()
        {
            // The reload flag is set, written on its own, and then set back to false only in the
            // online dataset, so the dataset does not keep showing true after the write. The false
            // value is not sent to the device.
            var onlineDataSet = ((OnlineDataset)_deviceModel.OnlineDataset).ParameterAccess;
            var reloadFromEepromParameter = (BoolOnlineParameter)onlineDataSet.GetParameter("ReloadFromEEPROM");
            reloadFromEepromParameter.SetValue(true);
            _deviceCommunication.WriteParametersToDevice(_deviceCommunication.CreateParameterDescriptions(new[] { "ReloadFromEEPROM" }), null);
            reloadFromEepromParameter.SetValue(false);
        }
    }
}
