/*
 * Runs a Modbus hardware scan of one device through its device model's communication provider.
 * HardwareScan drives a fixed sequence: report 0%, open a connection, send two Read Device
 * Identification requests (basic and regular), close the connection, report 100% and set the
 * result on the operation. The identification objects in the responses become text fields of a
 * ModbusDeviceScanInfo, addressed with the device's first configured address for the given
 * protocol. If connecting or communicating throws, the exception is logged, the connection is
 * closed and the exception is stored on the operation through HandleException. Progress reported
 * by the provider during the exchange is passed on to the caller's callback.
 */
namespace SydaRio.DtmManager.Communication
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Fdt;
    using Cynorix.Communication;
    using Cynorix.Communication.Modbus;
    using Cynorix.Dtm;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Cynorix.Dtm.Modbus;
    using Cynorix.Dtm.Network;
    using Cynorix.Dtm.Network.Modbus;
    using SydaRio.DtmManager.FdtIntegration;

    /// <summary>
    /// Modbus protocol specific implementation of the <see cref="IHardwareInformation"/> interface and abstract base class.
    /// </summary>
    public class ModbusHardwareInformation : HardwareInformationBase
    {
        /// <summary>
        /// The same code is sent in a request and later matched against ReadDeviceIdCode in the
        /// responses, so the request side and the mapping side stay aligned as long as both use
        /// these constants.
        /// </summary>
        private const byte BasicDeviceIdentification = 0x01;
        private const byte RegularDeviceIdentification = 0x02;

        /// <summary>
        /// Gets the device model.
        /// </summary>
        protected DeviceModelBase DeviceModel { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModbusHardwareInformation" /> class.
        /// </summary>
        /// <param name="deviceModel">The device model.</param>
        /// <param name="operationExecutionType">The operation execution type.</param>
        protected ModbusHardwareInformation(DeviceModelBase deviceModel, DtmOperationExecutionType operationExecutionType)
            : base(deviceModel.DtmComponent.DtmOperation, operationExecutionType)
        {
            // Kept so that later steps can reach the communication provider, logger and network
            // data; the base class already received the model's DtmOperation.
            DeviceModel = deviceModel;
        }

        /// <summary>
        /// Protocol specific implementation of the <see cref="IHardwareInformation" /> interface and abstract base class.
        /// </summary>
        /// <param name="operation">The operation.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="protocolId">The protocol identifier.</param>
        /// <param name="progressCallback">The progress callback.</param>
        protected override void HardwareScan(ManualDtmOperation<DeviceScanInfo> operation, DtmOperationCancellationToken cancellationToken, Guid protocolId, ProgressCallback progressCallback)
        {
            // The only progress values this method reports itself are 0 here and 100 at the end;
            // everything in between comes from the provider during the request exchange.
            HardwareScanProgress(new ProgressInfo(0), progressCallback);
            // If connecting fails the exception is already set on the operation and the scan
            // stops here.
            Guid communicationReference = GetConnection(operation, cancellationToken);
            // GetConnection returns Guid.Empty when it caught an exception. In that case
            // HandleException has already stored the exception on the operation, so the method
            // returns without setting a result or reporting 100%.
            if (communicationReference == Guid.Empty)
            {
                return;
            }
            // Returns null if communication threw; the exception has then already been logged and
            // recorded on the operation by HandleException.
            DeviceScanInfo deviceScanInfo = GetHardwareScanResult(operation, communicationReference, cancellationToken, protocolId, progressCallback);
            // CloseConnection catches and logs any close failure, so a failed close does not stop
            // the result from being set.
            CloseConnection(communicationReference);
            HardwareScanProgress(new ProgressInfo(100), progressCallback);
            operation.SetResult(deviceScanInfo);
        }

        /// <summary>
        /// Gets the connection.
        /// </summary>
        /// <param name="operation">The operation.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Returns the communication reference of the connection.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Allow all exceptions so they can be handled.")]
        private Guid GetConnection(ManualDtmOperation<DeviceScanInfo> operation, DtmOperationCancellationToken cancellationToken)
        {
            // Stays Guid.Empty if anything throws before EndGetConnection returns. That lets
            // HandleException's CloseConnection call skip closing a connection that was never
            // opened.
            Guid communicationReference = Guid.Empty;
            try
            {
                // ThrowIfCancellationRequested throws inside the try, so a cancelled scan takes
                // the same catch path as a connection failure: it is logged, the cancellation
                // exception is stored on the operation, and Guid.Empty is returned.
                if (cancellationToken.IsCancellationRequested)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                }

                // BeginGetConnection is followed at once by EndGetConnection, so the call blocks
                // until the provider delivers a connection reference or throws. Neither a callback
                // nor a state object is passed.
                IAsyncResult getConnectionResult = DeviceModel.CommunicationProvider.BeginGetConnection(null, null);
                communicationReference = DeviceModel.CommunicationProvider.EndGetConnection(getConnectionResult);
            }
            catch (Exception exception)
            {
                DeviceModel.DtmComponent.Logger.LogError(this, exception, "Failed to connect to device.");
                HandleException(operation, communicationReference, exception);
            }
            return communicationReference;
        }

        /// <summary>
        /// Gets the hardware scan result.
        /// </summary>
        /// <param name="operation">The operation.</param>
        /// <param name="communicationReference">The communication reference.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="protocolId">The protocol identifier.</param>
        /// <param name="progressCallback">The progress callback.</param>
        /// <returns>Hardware scan information.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Allow all exceptions so they can be handled.")]
        private DeviceScanInfo GetHardwareScanResult(ManualDtmOperation<DeviceScanInfo> operation, Guid communicationReference, DtmOperationCancellationToken cancellationToken, Guid protocolId, ProgressCallback progressCallback)
        {
            DeviceScanInfo deviceScanInfo = null;
            try
            {
                // The requests are built before the cancellation check, but nothing has been sent
                // yet when a cancellation is thrown.
                FdtList<TransactionRequest> scanTransactionRequests = CreateHardwareScanRequests(protocolId);
                if (cancellationToken.IsCancellationRequested)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                }

                // The lambda captures progressCallback, so provider progress reaches the caller's
                // callback through CommunicationProgress without extra state; the async state
                // argument is null.
                IAsyncResult communicationRequestResult = DeviceModel.CommunicationProvider.BeginCommunicationRequest(scanTransactionRequests,
                                                                                                                     communicationReference,
                                                                                                                     (progressInfo, state) => CommunicationProgress(progressInfo, progressCallback, state),
                                                                                                                     null,
                                                                                                                     null);
                // Blocks until every response for the request list is available or the provider
                // throws. A throw here skips the mapping and goes to the catch.
                FdtList<TransactionResponse> scanTransactionResponses = DeviceModel.CommunicationProvider.EndCommunicationRequest(communicationRequestResult);
                // An ArgumentNullException for a null response list is also raised inside this
                // try, so it is handled the same way as a communication failure.
                deviceScanInfo = MapResponsesToDeviceScanInfo(protocolId, scanTransactionResponses);
            }
            catch (Exception exception)
            {
                DeviceModel.DtmComponent.Logger.LogError(this, exception, "Failed to communicate with device.");
                HandleException(operation, communicationReference, exception);
            }
            return deviceScanInfo;
        }

        /// <summary>
        /// Closes the connection.
        /// </summary>
        /// <param name="communicationReference">The communication reference.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Allow all exceptions so they can be handled.")]
        private void CloseConnection(Guid communicationReference)
        {
            // Guid.Empty marks that no connection was obtained, so nothing needs closing.
            if (communicationReference != Guid.Empty)
            {
                try
                {
                    // Like the connect step, Begin and End are called back to back, so the close
                    // is synchronous.
                    ManualDtmOperation closeConnection = DeviceModel.CommunicationProvider.BeginCloseConnection(communicationReference, null);
                    DeviceModel.CommunicationProvider.EndCloseConnection(closeConnection);
                }
                catch (Exception exception)
                {
                    // Failures are only logged and not rethrown, because this runs both on the
                    // normal path and from HandleException, where another exception is already
                    // being recorded.
                    DeviceModel.DtmComponent.Logger.LogError(this, exception, "Failed to close the connection.");
                }
            }
        }

        /// <summary>
        /// Updates the hardware scan progress from communication.
        /// </summary>
        /// <param name="progressInfo">The progress information.</param>
        /// <param name="progressCallback">The progress callback.</param>
        /// <param name="asyncState">Asynchronous state object passed with the call.</param>
        private void CommunicationProgress(ProgressInfo<FdtList<TransactionResponse>> progressInfo, ProgressCallback progressCallback, object asyncState)
        {
            // Builds a plain ProgressInfo from the typed provider progress, copying the percentage
            // and message; the response payload is not carried over.
            ProgressInfo updatedProgressInfo = new ProgressInfo(progressInfo.PercentComplete)
                {
                    Message = progressInfo.Message
                };
            HardwareScanProgress(updatedProgressInfo, progressCallback);
        }

        /// <summary>
        /// Updates the hardware scan progress.
        /// </summary>
        /// <param name="progressInfo">The progress information.</param>
        /// <param name="progressCallback">The progress callback.</param>
        private void HardwareScanProgress(ProgressInfo progressInfo, ProgressCallback progressCallback)
        {
            if (progressCallback != null)
            {
                // Only PercentComplete is forwarded, in a new ProgressInfo with a null state
                // argument. A null callback silently disables progress reporting.
                progressCallback(new ProgressInfo(progressInfo.PercentComplete), null);
            }
        }

        /// <summary>
        /// Handles an exception thrown during communication
        /// </summary>
        /// <param name="operation">The operation.</param>
        /// <param name="communicationReference">The communication reference.</param>
        /// <param name="exception">The exception.</param>
        private void HandleException(ManualDtmOperation<DeviceScanInfo> operation, Guid communicationReference, Exception exception)
        {
            // Closes the connection before the exception is recorded. With a Guid.Empty reference
            // (failed connect) the close is skipped.
            CloseConnection(communicationReference);
            if (operation != null)
            {
                // Storing the exception on the operation is how failures reach the caller; the
                // scan methods themselves do not rethrow.
                operation.SetException(exception);
            }
        }

        /// <summary>
        /// Creates the hardware scan requests.
        /// </summary>
        /// <param name="protocolId">The protocol identifier.</param>
        /// <returns>The list of TransactionRequests to use for a hardware scan.</returns>
        private FdtList<TransactionRequest> CreateHardwareScanRequests(Guid protocolId)
        {
            // Each request gets a fresh Guid string as its Id. Responses are later told apart by
            // ReadDeviceIdCode, not by this Id.
            ModbusReadDeviceIdentificationRequest basicIdentificationRequest =
                new ModbusReadDeviceIdentificationRequest(BasicDeviceIdentification, 0) { Id = Guid.NewGuid().ToString() };

            ModbusReadDeviceIdentificationRequest regularIdentificationRequest =
                new ModbusReadDeviceIdentificationRequest(RegularDeviceIdentification, 0x03) { Id = Guid.NewGuid().ToString() };
            
            // Basic identification comes first, then regular. Mapping does not depend on this
            // order because each response is recognised by its code.
            FdtList<TransactionRequest> scanTransactionRequest = new FdtList<TransactionRequest>();
            scanTransactionRequest.Add(basicIdentificationRequest);
            scanTransactionRequest.Add(regularIdentificationRequest);
            return scanTransactionRequest;
        }

        /// <summary>
        /// Maps the responses to device scan information.
        /// </summary>
        /// <param name="protocolId">The protocol identifier.</param>
        /// <param name="responses">The responses.</param>
        /// <returns>The derived hardware scan information</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Validated in private method.")]
        private DeviceScanInfo MapResponsesToDeviceScanInfo(Guid protocolId, FdtList<TransactionResponse> responses)
        {
            // Validated here because the list comes straight from the provider. The throw is
            // caught in GetHardwareScanResult.
            if (responses == null)
            {
                throw new ArgumentNullException("responses");
            }

            // Every field starts as an empty string, so a missing response or a missing object
            // yields "" rather than null in the scan info.
            string vendorName = string.Empty;
            string productCode = string.Empty;
            string majorMinorRevision = string.Empty;
            string vendorURL = string.Empty;
            string productName = string.Empty;
            string modelName = string.Empty;
            string userApplicationName = string.Empty;
            // Responses that are not device identification responses are skipped, as are
            // identification responses with any other code. If two responses share a code, the
            // later one overwrites the earlier fields.
            foreach (TransactionResponse response in responses)
            {
                ModbusReadDeviceIdentificationResponse deviceIdentificationResponse = response as ModbusReadDeviceIdentificationResponse;
                if (deviceIdentificationResponse != null)
                {
                    // A basic response supplies object ids 0 to 2, and a regular response supplies
                    // ids 3 to 6. For example, a basic response holding objects 0 and 2 fills
                    // vendorName and majorMinorRevision and leaves productCode empty.
                    if (deviceIdentificationResponse.ReadDeviceIdCode == BasicDeviceIdentification)
                    {
                        vendorName = GetIdentificationObjectValue(deviceIdentificationResponse.ModbusIdentificationObjects, 0);
                        productCode = GetIdentificationObjectValue(deviceIdentificationResponse.ModbusIdentificationObjects, 1);
                        majorMinorRevision = GetIdentificationObjectValue(deviceIdentificationResponse.ModbusIdentificationObjects, 2);
                    }
                    else if (deviceIdentificationResponse.ReadDeviceIdCode == RegularDeviceIdentification)
                    {
                        vendorURL = GetIdentificationObjectValue(deviceIdentificationResponse.ModbusIdentificationObjects, 3);
                        productName = GetIdentificationObjectValue(deviceIdentificationResponse.ModbusIdentificationObjects, 4);
                        modelName = GetIdentificationObjectValue(deviceIdentificationResponse.ModbusIdentificationObjects, 5);
                        userApplicationName = GetIdentificationObjectValue(deviceIdentificationResponse.ModbusIdentificationObjects, 6);
                    }
                }
            }

            // The address comes from network data rather than from the responses, and the protocol
            // id is set afterwards on the same instance before it is wrapped.
            ModbusDeviceScanInfo deviceScanInformation = new ModbusDeviceScanInfo(this.GetDeviceAddress(protocolId), vendorName, productCode, majorMinorRevision, vendorURL, productName, modelName, userApplicationName);
            deviceScanInformation.BusProtocolId = protocolId;
            return new DeviceScanInfo<ModbusDeviceScanInfo>(deviceScanInformation);
        }

        /// <summary>
        /// Scans the objects for the given id. The first match wins and is converted byte by byte
        /// to text; if no object has that id, an empty string is returned.
        /// </summary>
        private string GetIdentificationObjectValue(FdtList<ModbusIdentificationObject> modbusIdentificationObjects, byte objectId)
        {
            string value = string.Empty;
            foreach (ModbusIdentificationObject modbusIdentificationObject in modbusIdentificationObjects)
            {
                if (modbusIdentificationObject.ObjectId == objectId)
                {
                    value = ConvertByteArrayToAsciiString(modbusIdentificationObject.ObjectValue);
                    break;
                }
            }
            return value;
        }

        /// <summary>
        /// Converts an array of bytes to the equivalent of an ascii string.
        /// </summary>
        /// <param name="values">The array of input bytes.</param>
        /// <returns>The ascii string, or an empty string if no bytes were given.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Design", 
            "CA1062:Validate arguments of public methods", 
            MessageId = "0",
            Justification = "Null check not required since a for loop can iterate a null list.")]
        public static string ConvertByteArrayToAsciiString(IEnumerable<byte> values)
        {
            // A null value list gives an empty string, the same as an empty list.
            if (values == null)
            {
                return string.Empty;
            }

            // Convert each byte to an ascii representation.
            StringBuilder stringValue = new StringBuilder();
            // Each byte is converted on its own with Encoding.ASCII, so bytes 0x41 0x42 give "AB",
            // and .NET's ASCII encoding turns any byte above 0x7F into '?'.
            foreach (byte characterValue in values)
            {
                stringValue.Append(Encoding.ASCII.GetChars(new[] { characterValue }));
            }

            return stringValue.ToString();
        }

        private ModbusDeviceAddress GetDeviceAddress(Guid protocolId)
        {
            // Uses only the first address for the protocol. The address info must hold at least
            // one address, otherwise the index throws; a throw here happens inside
            // GetHardwareScanResult's try.
            DeviceAddress deviceAddress = this.DeviceModel.NetworkData.GetAddressInfo(protocolId).DeviceAddresses[0];
            return this.GetProtocolDeviceAddress(deviceAddress);
        }

        /// <summary>
        /// Tries the serial, TCP and generic DeviceAddress forms in that order and returns the
        /// protocol-specific address of the first one that matches.
        /// </summary>
        private ModbusDeviceAddress GetProtocolDeviceAddress(DeviceAddress deviceAddress)
        {
            ModbusDeviceAddress modbusDeviceAddress = null;

            DeviceAddress<ModbusDeviceSerialAddress> modbusDeviceSerialAddress = deviceAddress as DeviceAddress<ModbusDeviceSerialAddress>;
            if (modbusDeviceSerialAddress != null)
            {
                modbusDeviceAddress = modbusDeviceSerialAddress.ProtocolSpecificDeviceAddress;
            }
            else
            {
                DeviceAddress<ModbusDeviceTcpAddress> modbusDeviceTcpAddress = deviceAddress as DeviceAddress<ModbusDeviceTcpAddress>;
                if (modbusDeviceTcpAddress != null)
                {
                    modbusDeviceAddress = modbusDeviceTcpAddress.ProtocolSpecificDeviceAddress;
                }
                else
                {
                    DeviceAddress<ModbusDeviceAddress> modbusDeviceGenericAddress = deviceAddress as DeviceAddress<ModbusDeviceAddress>;
                    if (modbusDeviceGenericAddress != null)
                    {
                        modbusDeviceAddress = modbusDeviceGenericAddress.ProtocolSpecificDeviceAddress;
                    }
                }
            }
            // Null when the address is none of the three forms; the scan info is then built with a
            // null address.
            return modbusDeviceAddress;
        }
    }
}
