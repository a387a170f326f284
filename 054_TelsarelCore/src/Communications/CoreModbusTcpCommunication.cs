/*
 * Reads and writes parameter values on a Modbus TCP device for the core device model. Each
 * selected parameter's protocol entries choose a Modbus function and a register range, and they
 * are turned into one batch of transaction requests sent through HandleCommunicationRequests. On
 * success the core data's changes are accepted; on failure the caller's ParameterDetails is set to
 * null. Progress goes to the optional callback, ending with a timed loop of small increments.
 */
using Cynorix.Dtm.Network;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using Fdt;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm;
using Cynorix.Dtm.Network.Modbus;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.DataModel;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.Communications
{
    /// <summary>
    /// Adds Modbus-specific requests, function lookup and the read/write sequences to the shared
    /// device communication base.
    /// </summary>
    public class CoreModbusTcpCommunication : CoreDeviceCommunication
    {
        #region Fields
        private static readonly ICoreLogger Logger = LogManager<CoreModbusTcpCommunication>.GetLogger();
        #endregion Fields
        #region Methods
        /// <summary>
        /// Built on every access from the first active protocol and that protocol's first device
        /// address, so an empty list at either index throws.
        /// </summary>
        public override ConnectRequest ConnectRequest {
            get {
                var protocolId = CoreDeviceModel.NetworkData.ActiveProtocols[0].ProtocolId;
                var addrInfo = this.CoreDeviceModel.NetworkData.GetAddressInfo(protocolId);
                var deviceAddress = new ModbusDeviceTcpAddress(addrInfo.DeviceAddresses[0].Address);
                return new ModbusConnectRequest(this.CoreDeviceModel.DtmComponent.RuntimeInformation.DtmSystemTag, protocolId, deviceAddress);
            }
        }
        public override DisconnectRequest DisconnectRequest => new ModbusDisconnectRequest(this.CommunicationReference);
        public override AbortMessage GetAbortMessage(Guid communicationRef)
        {
            // Sent with an empty list of abort details.
            return new ModbusAbortMessage(communicationRef, new FdtList<AbortDetails>());
        }
        #region Reading from Device
        public override void ReadDataFromDevice(ICoreParameterDataIdValue parameterData, bool frameInvoked, ProgressCallback progress)
        {
            var source = this.CoreDeviceModel.CoreData;
            var readValues = new CoreParameterDataIdValue(new Dictionary<string, string>());
            var progressInfo = new ProgressInfo(0);
            // Integer division: 7 properties give a step of 14, more than 100 give 0, and an empty
            // property set throws DivideByZeroException.
            var progressStep = 100 / source.CoreDataProperties.Count;
            var transactionRequestList = new FdtList<TransactionRequest>();
            foreach (var parameter in parameterData.ParameterDetails) {
                // First throws if a requested key has no matching data property.
                var item = source.CoreDataProperties.Where(p => p.Key == parameter.Key).First();
                if (item.Value.ProtocolInfo == null || !item.Value.DataItem.IsReadable) {
                    continue;
                }
                var modbusFunction = this.GetModbusFunction(item.Value, FunctionMode.Read);
                var protocolEntries = item.Value.ProtocolInfo.CoreProtocolEntries.ToDictionary(k => k.Name, v => v.Value);
                ModbusTransactionRequest modbusTransactionRequest;
                // Function code 43 is addressed by the ReadDeviceId (hex) and ObjectId (decimal)
                // entries instead of a register range; for example "0E" parses to 14.
                if (modbusFunction.FunctionCode == 43) {
                    modbusTransactionRequest = modbusFunction.CreateModbusRequest(Convert.ToUInt16(protocolEntries["ReadDeviceId"], 16), Convert.ToUInt16(protocolEntries["ObjectId"]), null, this.DeviceDataFormat, null);
                } else {
                    // RegisterAddress is parsed as hex, so "1A" means register 26; RegisterCount
                    // is decimal.
                    modbusTransactionRequest = modbusFunction.CreateModbusRequest(Convert.ToUInt16(protocolEntries["RegisterAddress"], 16), Convert.ToUInt16(protocolEntries["RegisterCount"]), null, this.DeviceDataFormat, null);
                }

                // Tagging each request with the parameter key lets the response log lines be
                // matched to parameters.
                modbusTransactionRequest.Id = parameter.Key;
                Logger.Info("Request [" + modbusTransactionRequest.Id + "] ");
                transactionRequestList.Add(modbusTransactionRequest);
            }
            // A null result is treated as a failed exchange for the whole batch.
            var commResults = this.HandleCommunicationRequests(transactionRequestList);
            if (commResults != null) {
                var responseIndex = 0;
                foreach (var parameter in parameterData.ParameterDetails) {
                    var item = source.CoreDataProperties.Where(p => p.Key == parameter.Key).First();
                    if (item.Value.ProtocolInfo != null && item.Value.DataItem.IsReadable) {
                        var modbusFunction = this.GetModbusFunction(item.Value, FunctionMode.Read);
                        // Responses are matched by position: responseIndex advances only for parameters
                        // that passed the same filter used when building requests, so this filter
                        // must stay identical to the one above or values land on the wrong
                        // parameter.
                        var value = modbusFunction.GetModbusResponseValue(commResults[responseIndex] as ModbusTransactionResponse, this.DeviceDataFormat, item.Value.Property.PropertyType);
                        // A Scale of zero or less leaves the raw value as it is.
                        if (item.Value.DataItem.Scale > 0) {
                            value = Utilities.Divide(value, item.Value.DataItem.Scale);
                        }

                        Logger.Info($"Response: [{commResults[responseIndex].Id}] = ({value})");
                        // Updates the model's stored value and records the string for the caller.
                        item.Value.SetInternalValue(value.ToString());
                        readValues.ParameterDetails.Add(parameter.Key, value.ToString());
                        responseIndex++;
                    }
                }

                // The step is added once for the whole batch, not per parameter.
                progressInfo.PercentComplete += progressStep;
                progress?.Invoke(progressInfo, null);
                // Copies the read strings back into the caller's dictionary under the same keys.
                readValues.ParameterDetails.ForEach(a => parameterData.ParameterDetails[a.Key] = a.Value);
                source.AcceptChanges();
            } else {
                // Null ParameterDetails tells the caller that nothing was read.
                parameterData.ParameterDetails = null;
            }

            // The counter advances by 10 while PercentComplete rises by 1, so from 0 this runs 10
            // times and ends at 10, sleeping 10 ms each time.
            for (var percent = progressInfo.PercentComplete; percent < 100; percent += 10) {
                progressInfo.PercentComplete++;
                progress?.Invoke(progressInfo, null);
                Thread.Sleep(10);
            }
        }
        #endregion Reading from Device
        #region Writing to Device
        /// <summary>
        /// Unlike the read path, this sends only register-range requests and carries each
        /// parameter's new value converted to the property's type.
        /// </summary>
        public override void WriteDataToDevice(ICoreParameterDataIdValue parameterData, bool frameInvoked, ProgressCallback progress)
        {
            var source = this.CoreDeviceModel.CoreData;
            var requests = new FdtList<TransactionRequest>();
            var progressInfo = new ProgressInfo(0);
            // As in the read path, RegisterAddress is parsed as hex and RegisterCount as decimal.
            parameterData.ParameterDetails.ForEach(p => requests.AddRange(source.CoreDataProperties.Where(c => c.Key == p.Key && c.Value.ProtocolInfo != null && c.Value.DataItem.IsWritable).Select(cdp => new { cdp, function = this.GetModbusFunction(cdp.Value, FunctionMode.Write) }).Select(a => new { protocolEntries = a.cdp.Value.ProtocolInfo.CoreProtocolEntries.ToDictionary(k => k.Name, v => v.Value), a }).Select(a => a.a.function.CreateModbusRequest(Convert.ToUInt16(a.protocolEntries["RegisterAddress"], 16), Convert.ToUInt16(a.protocolEntries["RegisterCount"]), a.a.cdp.Value.GetRawTypedValue(p.Value), this.DeviceDataFormat, a.a.cdp.Value.Property.PropertyType)).Select(request => request)));
            // A fixed 10 percent marks the requests as built.
            progressInfo.PercentComplete += 10;
            progress?.Invoke(progressInfo, null);
            var responses = this.HandleCommunicationRequests(requests);
            // One Modbus exception response fails the whole batch, and no changes are accepted
            // even for writes that succeeded.
            if (responses != null && !responses.Any(r => r is ModbusExceptionResponse)) {
                source.AcceptChanges();
            } else {
                parameterData.ParameterDetails = null;
                Logger.Error("Error writing to device.");
            }

            // Here both values rise by 1, so from 10 the loop runs 90 times and reaches 100 after
            // about 900 ms of sleeps.
            for (var percent = progressInfo.PercentComplete; percent < 100; percent++) {
                progressInfo.PercentComplete++;
                progress?.Invoke(progressInfo, null);
                Thread.Sleep(10);
            }
        }
        #endregion Writing to Device

        /// <summary>
        /// Finds the ReadFunction or WriteFunction entry for the given mode and turns its value
        /// into a function object, throwing ApplicationException if the entry is missing or the
        /// code is not supported.
        /// </summary>
        private ModbusCommunicationFunction GetModbusFunction(ICoreDataProperty property, FunctionMode mode)
        {
            var coreProtocolEntry = property.ProtocolInfo.CoreProtocolEntries.FirstOrDefault((CoreProtocolEntry e) => e.Name == ((mode == FunctionMode.Read) ? "ReadFunction" : "WriteFunction"));
            if (coreProtocolEntry == null)
            {
                throw new ApplicationException(((mode == FunctionMode.Read) ? "Read" : "Write") + " function not specified in the protocol entries for parameter " + property.DataItem.Name + ". Check your configuration.");
            }
            // Only the first byte of the converted entry value is used as the function code, and
            // First throws if the conversion yields no bytes.
            var modbusCommunicationFunction = CoreModbusCommunicationFunctions.GetFunction(Utilities.ConvertToByteArray<byte>(coreProtocolEntry.Value).First());
            if (modbusCommunicationFunction == null)
            {
                throw new ApplicationException($"Modbus function '{coreProtocolEntry}' not supported.");
            }
            return modbusCommunicationFunction;
        }
        #endregion Methods

        /// <summary>The device reports no status of its own; a connected device counts as ready.</summary>
        public override Cynorix.Dtm.DeviceStatus ReadDeviceStatus()
        {
            return new Cynorix.Dtm.DeviceStatus(Cynorix.Dtm.StatusFlag.READY | Cynorix.Dtm.StatusFlag.OK);
        }
    }
}
