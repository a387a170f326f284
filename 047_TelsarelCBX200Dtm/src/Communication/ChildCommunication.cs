/*
 * Routes a child DTM's connect, disconnect and transaction requests over a serial port to one of
 * two protocol-specific handlers, chosen per connection by protocol id. Connect configures and
 * opens the COM port, connects to the parent channel and then delegates to the handler; Disconnect
 * delegates and then tears these down in reverse. The chosen handler, the port accessor and a
 * one-shot check flag are shared across calls, so Connect must come before Transaction and
 * Disconnect. On the first transaction after connecting, the device on the port is probed and its
 * serial number compared with the stored one before any request is forwarded.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Network;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.Custom;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Parameter.Types.Offline;
using Telsarel.Datatypes.Cbx.Communication;
using Telsarel.CBX200.Dtm.Shared;

namespace Telsarel.CBX200.Dtm.Communication
{
    internal class ChildCommunication : ChildCommunicationBase
    {
        /// <summary>
        /// Handler used when the connect request carries the CBX protocol id; its type also decides
        /// how transaction failures are reported.
        /// </summary>
        private readonly IProtocolSpecificChildCommunication _cbxChildCommunciation;
        /// <summary>
        /// Handler used when the connect request carries the CBX Modbus protocol id.
        /// </summary>
        private readonly IProtocolSpecificChildCommunication _cbxModbusChildCommunciation;
        /// <summary>
        /// Set by Connect to one of the two handlers and reset to null by Disconnect; Transaction
        /// and Disconnect call into it.
        /// </summary>
        private IProtocolSpecificChildCommunication _activeChildCommunication;
        private readonly DeviceModel _deviceModel;
        private readonly IDtmComponent _dtmComponent;
        /// <summary>
        /// True from a successful Connect until the first transaction passes the device check;
        /// Disconnect clears it.
        /// </summary>
        private bool _performOnlineValidityCheck;
        /// <summary>
        /// Taken from the device model, so port settings and open state are shared with other users
        /// of that model.
        /// </summary>
        private readonly SerialPortAccess _serialPortAccessor;

        public ChildCommunication(DeviceModel deviceModel)
            : base(deviceModel.DtmComponent.DtmOperation, DtmOperationExecutionType.Default)
        {
            _deviceModel = deviceModel;
            _dtmComponent = _deviceModel.DtmComponent;
            _cbxChildCommunciation = new CBXChildCommunication(deviceModel);
            _cbxModbusChildCommunciation = new ModbusChildCommunication(deviceModel);
            // Stays null until Connect selects a handler for the requested protocol.
            _activeChildCommunication = null;
            _serialPortAccessor = deviceModel.SerialPortAccessor;
        }

        protected override void Connect(
            ManualDtmOperation<ConnectResponse> operation,
            DtmOperationCancellationToken cancellationToken,
            string channelId,
            ConnectRequest request,
            ProgressCallback progress,
            AbortCallback abortCallback)
        {
            try
            {
                // A connect request while a connection exists is refused, so only one connection
                // is served at a time.
                if (_deviceModel.ConnectionCount == 0)
                {
                    if (request.ProtocolId == Constants.CbxModbusProtocolId)
                    {
                        _activeChildCommunication = _cbxModbusChildCommunciation;
                    }
                    else if (request.ProtocolId == Constants.CbxProtocolId)
                    {
                        _activeChildCommunication = _cbxChildCommunciation;
                    }
                    else
                    {
                        // Unknown protocol ids fail before any port configuration or opening.
                        throw new Exception("Connect request for protocol not supported");
                    }

                    // The port name comes from the offline dataset's COMPortNumber parameter,
                    // converted with ToString.
                    var comPortParameter =
                        (OfflineValueParameter) _deviceModel.OfflineDataset.ParameterAccess.GetParameter("COMPortNumber");

                    // Port settings are applied before the port is opened, from the identification
                    // data of the child whose system tag matches the request.
                    ConfigureComPortForCommunication(request.DtmSystemTag);
                    _serialPortAccessor.OpenComPort(comPortParameter.GetValue().ToString());
                    // The parent channel is connected only after the port is open and before the
                    // protocol handler's Connect runs.
                    _deviceModel.CommunicationHandler.ConnectToParentChannel();

                    var connectResponse =
                        _activeChildCommunication.Connect(request, progress, abortCallback);

                    // Arms the device check that the next Transaction performs once.
                    _performOnlineValidityCheck = true;

                    // The abort callback is stored under the reference returned by the handler;
                    // Disconnect removes it by the reference in its own response.
                    _deviceModel.ActiveChildConnections.Add(
                        connectResponse.CommunicationReference,
                        abortCallback);

                    _deviceModel.CommunicationAborted = false;

                    operation.SetResult(connectResponse);
                }
                else
                {
                    throw new Exception(CBX200TextResources.ActiveConnectionAlreadyExists);
                }
            }
            catch (Exception e)
            {
                // The port is closed on any failure except the already-connected refusal, so a
                // rejected second connect leaves the existing connection's port open. That refusal
                // is recognised by comparing the message text.
                if (_serialPortAccessor.IsComPortOpen() && e.Message != CBX200TextResources.ActiveConnectionAlreadyExists)
                {
                    _serialPortAccessor.CloseComPort();
                }
                // Failures are reported through the operation and logged, not rethrown to the
                // caller.
                operation.SetException(e);
                _dtmComponent.Logger.LogError(this, e.Message);
            }
        }

        protected override void Disconnect(
            ManualDtmOperation<DisconnectResponse> operation,
            string channelId,
            DisconnectRequest request,
            ProgressCallback progress)
        {
            try
            {
                if (_deviceModel.ConnectionCount != 0)
                {
                    // Clearing the flag here means a new Connect is needed to arm the device check
                    // again.
                    _performOnlineValidityCheck = false;
                    var disconnectResponse =
                        _activeChildCommunication.Disconnect(request, progress);

                    // Teardown runs in reverse of Connect: remove the abort callback, drop the
                    // handler, leave the parent channel, then close the port. If the handler's
                    // Disconnect throws, none of these steps run and the failure goes to the
                    // operation.
                    _deviceModel.ActiveChildConnections.Remove(disconnectResponse.CommunicationReference);
                    _activeChildCommunication = null;
                    _deviceModel.CommunicationHandler.DisconnectFromParentChannel();
                    _serialPortAccessor.CloseComPort();

                    operation.SetResult(disconnectResponse);
                }
                else
                {
                    throw new Exception("Disconnect request when device is not connected");
                }
            }
            catch (Exception e)
            {
                operation.SetException(e);
                _dtmComponent.Logger.LogError(this, e.Message);
            }
        }

        protected override void Transaction(
            ManualDtmOperation<FdtList<TransactionResponse>> operation,
            DtmOperationCancellationToken cancellationToken,
            string channelId,
            FdtList<TransactionRequest> requests,
            Guid communicationReference,
            ProgressCallback<FdtList<TransactionResponse>> progress)
        {
            try
            {
                if (_deviceModel.ConnectionCount != 0)
                {

                    // check if device is different when once connection is established

                    if (_performOnlineValidityCheck)
                    {
                        // The flag is cleared before probing so the check runs once per
                        // connection; it is set again when the device does not match, so the next
                        // transaction repeats the probe.
                        _performOnlineValidityCheck = false;
                        // The communication reference is passed in as the system tag used to find
                        // the child entry.
                        if (!VerifyIfConnectionIsValid(communicationReference))
                        {
                            _performOnlineValidityCheck = true;
                            throw new Exception("Different device connected");
                        }
                    }

                    var transactionResponses =
                        _activeChildCommunication.Transaction(requests, communicationReference, progress);
                    operation.SetResult(transactionResponses);
                }
                else
                {
                    throw new Exception("Transaction request when device is not connected");
                }
            }
            catch (Exception e)
            {
                // With the CBX handler, any failure, including a device mismatch, becomes a
                // successful result holding one response with an IllegalRequest error and no data,
                // and is not logged. With the Modbus handler, or with no handler selected, the
                // exception is set on the operation and logged.
                if (_activeChildCommunication is CBXChildCommunication)
                {
                    #region Exception Handling for Generic CBX child DTM
                    var transactionResponses =
                        new FdtList<TransactionResponse>
                        {
                            new CbxTransactionResponse(communicationReference)
                            {
                                ErrorInformation =
                                    new CommunicationError(
                                    CommunicationErrors.IllegalRequest,
                                    _deviceModel.DtmComponent.RuntimeInformation.DtmSystemGuiLabel),
                                Data = null
                            }
                        };

                    operation.SetResult(transactionResponses);
                    #endregion
                }
                else
                {
                    operation.SetException(e);
                    _dtmComponent.Logger.LogError(this, e.Message);
                }
            }
        }

        /// <summary>
        /// Applies serial settings for each child entry whose system tag matches; with no match the
        /// port settings are left unchanged. A product with no identification data gets fixed
        /// defaults; otherwise baud rate, timeouts, flow control, after-write delay and retry count
        /// come from the identification data, always with one stop bit and no parity.
        /// </summary>
        private void ConfigureComPortForCommunication(Guid systemTag)
        {
            var childList = _deviceModel.ChildList.GetChildDtmInfos();
            foreach (var childInfo in childList)
            {
                if (childInfo.SystemTag == systemTag)
                {
                    var deviceIdentificationDetails = new DeviceIdentificationInformationDetails();
                    var deviceInfo =
                        deviceIdentificationDetails.GetDeviceIdentificationInformationForDevice(
                            childInfo.ProductName);

                    if (deviceInfo == null)
                    {
                        // Fixed defaults for products with no identification data; the second
                        // argument sits where the other branch passes its transaction timeout.
                        _serialPortAccessor.ConfigureComPort(115200, 1000, StopBits.One, Parity.None, false, false);
                        _serialPortAccessor.TransactionTimeOut = 3000;
                        _serialPortAccessor.IntercharTimeOut = 40;
                        _serialPortAccessor.AfterWriteDelay = 1;
                        _serialPortAccessor.TransactionRetryCount = 1;
                    }
                    else
                    {
                        _serialPortAccessor.ConfigureComPort(
                            deviceInfo.SerialBaudRate,
                            (int) deviceInfo.TransactionTimeOut,
                            StopBits.One,
                            Parity.None,
                            deviceInfo.FlowControlRts,
                            deviceInfo.FlowControlDtr);
                        _serialPortAccessor.TransactionTimeOut = deviceInfo.TransactionTimeOut;
                        _serialPortAccessor.IntercharTimeOut = deviceInfo.InterCharTimeOut;
                        _serialPortAccessor.AfterWriteDelay = deviceInfo.CbxTransactionAfterWriteWaitTime;
                        _serialPortAccessor.TransactionRetryCount = deviceInfo.TransactionRetryCount;
                    }
                }
            }
        }

        /// <summary>
        /// Looks for another child entry, with a different system tag, that has the same product
        /// name and serial number; on the first one found it shows an error message and returns
        /// true, otherwise false. The counter i is the 1-based position of that entry in the child
        /// list and appears in the message, e.g. a match on the third entry shows 3.
        /// </summary>
        private bool CheckIfDtmAssociatedWithDeviceAlreadyExists(
            string serialNumerReceived,
            Guid systemTag,
            string productName)
        {
            var i = 0;
            var childList = _deviceModel.ChildList.GetChildDtmInfos();
            foreach (var childInfo in childList)
            {
                i++;
                if (childInfo.SystemTag != systemTag && childInfo.ProductName == productName && childInfo.SerialNumber == serialNumerReceived)
                {
                    _deviceModel.DtmComponent.FrameApplication.FrameUi.ShowMessageBox( 
                        CBX200TextResources.DeviceAssociatedWithOtherChildDtmPart1 + i + CBX200TextResources.DeviceAssociatedWithOtherChildDtmPart2 + "\n" +
                        CBX200TextResources.DeviceAssociatedWithOtherChildDtmPart3,
                        CBX200TextResources.ErrorMessageBoxCaption, MessageBoxButton.OK, MessageBoxImage.Error);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true only when the child entry with the matching system tag has identification
        /// data, the probe in CheckIfRightDevice succeeds, and the serial number check passes or is
        /// turned off. Every exception, including port read or write failures, is swallowed and
        /// yields false, as does a tag with no entry.
        /// </summary>
        private bool VerifyIfConnectionIsValid(Guid systemTag)
        {
            IEnumerable<CustomChildDtmInfo<ProtocolDeviceAddress>> childList =
                _deviceModel.ChildList.GetChildDtmInfos();
            try
            {
                foreach (var childInfo in childList)
                {
                    if (childInfo.SystemTag == systemTag)
                    {
                        var deviceIdentificationDetails = new DeviceIdentificationInformationDetails();
                        var deviceInfo =
                            deviceIdentificationDetails.GetDeviceIdentificationInformationForDevice(
                                childInfo.ProductName);
                        if (deviceInfo != null)
                        {
                            // check if right device is selected
                            // and identify if the same device is connected every time
                            if (CheckIfRightDevice(deviceInfo, childInfo.ProductName))
                            {
                                // get serial number
                                var requestBytesForSerialNumber = HelperFunctions.DecodeBytes(deviceInfo.SerialNumberRequestBytes);
                                // The serial number request is written and the reply read without
                                // a fixed length, bounded by the device's transaction timeout; the
                                // reply bytes are encoded to a string for comparison.
                                _deviceModel.SerialPortAccessor.Write(requestBytesForSerialNumber, 0, requestBytesForSerialNumber.Length);
                                var responseForSerialNumber = HelperFunctions.ReadDataWithUnknownLength(deviceInfo.TransactionTimeOut, null,
                                    _deviceModel.SerialPortAccessor);
                                var serialNumberReceived = HelperFunctions.EncodeBytes(responseForSerialNumber);

                                // When the entry has no stored serial number, the received one is
                                // stored and the child list saved, so the comparison below passes
                                // on this first probe.
                                if (childInfo.SerialNumber == null)
                                {
                                    childInfo.SerialNumber = serialNumberReceived;
                                    _deviceModel.ChildList.SaveWithTransaction();
                                }

                                // With the identification check turned off, any device that
                                // answered the probe is accepted even if its serial number
                                // differs.
                                if (deviceInfo.PerformDeviceIdentificationCheck)
                                {
                                    if (childInfo.SerialNumber == serialNumberReceived)
                                    {
                                        return true;
                                    }
                                    
                                    // On a mismatch the user decides: Yes stores the new serial
                                    // number and accepts the device; No waits two seconds and
                                    // rejects it, which makes Transaction fail with "Different
                                    // device connected".
                                    var result =
                                        _deviceModel.DtmComponent.FrameApplication.FrameUi.ShowMessageBox(
                                            CBX200TextResources.DeviceChanged,
                                            CBX200TextResources.InformationMessageBoxCaption,
                                            MessageBoxButton.YesNo, MessageBoxImage.Question);

                                    if (result == MessageBoxResult.Yes)
                                    {
                                        childInfo.SerialNumber = serialNumberReceived;
                                        _deviceModel.ChildList.SaveWithTransaction();
                                        return true;
                                    }
                                    Thread.Sleep(2000);
                                    return false;
                                }
                                return true;
                            }
                            return false;
                        }
                        return false;
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Compares exactly unless the expected string has an asterisk after its first character;
        /// then only the characters before the asterisk must match. Example: expected "AB12*" and
        /// received "AB1299" compare their first four characters and match. An asterisk at index 0
        /// gives no prefix match, so the whole strings must be equal.
        /// </summary>
        private bool CompareResponse(string receivedResponse, string expectedResponse)
        {
            var wildCardIndex = expectedResponse.IndexOf('*');
            if (wildCardIndex > 0)
            {
                return expectedResponse.Substring(0,wildCardIndex) == receivedResponse.Substring(0, wildCardIndex);
            }
            return expectedResponse == receivedResponse;
        }
        

        private bool CheckIfRightDevice(DeviceIdentificationInformation deviceInfo, string productName)
        {
            // For these two device names, five bytes of a fixed decoded sequence are written
            // before the identification request.
            if (deviceInfo.DeviceName == "GWT1" || deviceInfo.DeviceName == "ACT20C-AI-AO-MTCP")
            {
                var standaloneBeforeWriteBytes = HelperFunctions.DecodeBytes("0123456789");
                _serialPortAccessor.Write(standaloneBeforeWriteBytes, 0,5); 
                
            }
            // With variants, the request and expected response come from the variant whose
            // DeviceVersionInfo equals the product name; otherwise they come from the
            // identification data itself. The number of bytes read is half the length of the
            // expected response string, e.g. a 12-character string reads 6 bytes.
            if (deviceInfo.GetVariantList().Any())
            {
                var deviceVariant = deviceInfo.GetVariantList().FirstOrDefault(it => it.DeviceVersionInfo == productName);
                var requestBytes = HelperFunctions.DecodeBytes(deviceVariant.RequestBytes);
                _serialPortAccessor.Write(requestBytes, 0, requestBytes.Length);
                var response = HelperFunctions.ReadDataWithKnownLength(
                    deviceInfo.TransactionTimeOut, (uint)(deviceVariant.ResponseBytes.Length / 2),
                    _deviceModel.SerialPortAccessor);
                var responseString = HelperFunctions.EncodeBytes(response);
                if (CompareResponse(responseString, deviceVariant.ResponseBytes))
                {
                    return true;
                }
            }
            else
            {
                var requestBytes = HelperFunctions.DecodeBytes(deviceInfo.RequestBytes);
                _serialPortAccessor.Write(requestBytes, 0, requestBytes.Length);
                var response = HelperFunctions.ReadDataWithKnownLength(
                    deviceInfo.TransactionTimeOut, (uint)(deviceInfo.ResponseBytes.Length / 2),
                    _deviceModel.SerialPortAccessor);
                var responseString = HelperFunctions.EncodeBytes(response);
                if (CompareResponse(responseString,deviceInfo.ResponseBytes))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
