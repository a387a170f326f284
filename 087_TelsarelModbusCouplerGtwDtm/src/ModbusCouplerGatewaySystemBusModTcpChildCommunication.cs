/*
 * Lets a gateway reach system bus modules behind a Modbus coupler over Modbus TCP by turning child
 * requests into Modbus exchanges on the coupler's own connection. Connect stores each child's
 * register mapping in OpenChildConnections. Transaction sends each request through HandleCommand
 * to a cyclic or an acyclic handler. Those handlers look the mapping up again by communication
 * reference and send one Modbus request at a time through CoreDeviceCommunication. Disconnect
 * removes the entry, so Connect must come first for a reference to resolve. Any handler exception
 * becomes a logged error and a null response in the result list.
 */
using Fdt;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using System;
using System.Collections.Generic;
using System.Linq;
using Telsarel.Core;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;
using Telsarel.ModbusCouplerGtw.Dtm.DataAccess;
using Telsarel.Datatypes.URSystemBus;
using Telsarel.Datatypes.URSystemBus.Communication;
using Telsarel.Datatypes.URSystemBus.Network;

namespace Telsarel.ModbusCouplerGtw.Dtm
{
    /// <summary>
    /// Gateway child communication of the Modbus coupler DTM for system bus devices over Modbus TCP
    /// </summary>
    /// <seealso cref="Telsarel.Core.Communications.CoreGatewayChildCommunication" />
    internal partial class ModbusCouplerGatewaySystemBusModTcpChildCommunication : Core.Communications.CoreGatewayChildCommunication
    {
        #region Fields

        /// <summary>
        /// Shared by all instances; errors caught in HandleCommand and acyclic polls that end
        /// without a result are written here, which is the only trace of why a response in the list
        /// is null.
        /// </summary>
        private static readonly ICoreLogger Logger = LogManager<ModbusCouplerGatewaySystemBusModTcpChildCommunication>.GetLogger();

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ModbusCouplerGatewaySystemBusModTcpChildCommunication"/> class.
        /// </summary>
        /// <param name="coreDeviceModel">The core device model.</param>
        public ModbusCouplerGatewaySystemBusModTcpChildCommunication(ICoreDeviceModel coreDeviceModel) : base(coreDeviceModel)
        {
        }

        #endregion Constructor

        #region Overrides

        /// <summary>
        /// Handles the connect request to the child device
        /// </summary>
        /// <param name="cancellationToken">The cancellation token to cancel the call if required.</param>
        /// <param name="request">The request containing the connection parameters of the child device.</param>
        /// <param name="progress">The progress indicator to indicate the progress of each task.</param>
        /// <param name="channelId">The channel identifier to integrate.</param>
        /// <param name="abortCallback">The abort callback drive.</param>
        /// <returns>
        /// Response indicating the status of the communication request
        /// </returns>
        protected override ConnectResponse Connect(
            DtmOperationCancellationToken cancellationToken,
            string channelId,
            ConnectRequest request,
            ProgressCallback progress,
            AbortCallback abortCallback)
        {
            // The cast throws InvalidCastException for any other ConnectRequest type, and nothing
            // in this method catches it.
            var newRequest = (SytemBusConnectRequest)request;
            // The tag and slot address from the request select the register mapping that every
            // later cyclic read and write for this child depends on.
            var modbusRegParameters = GetChildModuleModbusRegMappingInfo(newRequest.DtmSystemTag, newRequest.Address.Address);
            // The mapping is stored inside the connection object, and the handlers below reach it
            // by casting ConnectionDetails back to ModbusCouplerChildConnection.
            var childCommunication = new ModbusCouplerChildConnection(newRequest.Address, abortCallback, default(Guid), modbusRegParameters);

            // add new ChildConnection
            OpenChildConnections.Add(newRequest.DtmSystemTag, (channelId, childCommunication));

            // response with actual GUID
            return new SystemBusConnectResponse(newRequest.DtmSystemTag);
        }

        /// <summary>
        /// Handles the Transaction requests.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token to cancel the call if required.</param>
        /// <param name="requests">The requests.</param>
        /// <param name="communicationReference">The communication reference.</param>
        /// <param name="progress">The progress indicator to indicate the progress of each task.</param>
        /// <param name="channelId">The channel identifier to integrate.</param>
        /// <returns>
        /// List of Responses to the communication request
        /// </returns>
        protected override FdtList<TransactionResponse> Transaction(
            DtmOperationCancellationToken cancellationToken,
            string channelId,
            FdtList<TransactionRequest> requests,
            Guid communicationReference,
            ProgressCallback<FdtList<TransactionResponse>> progress)
        {
            // One response is added per request, in request order, so callers can pair them by
            // position.
            var transactionResponses = new FdtList<TransactionResponse>();

            // The foreach casts each element to SystemBusTransactionRequest; another request type
            // throws here, outside the try block in HandleCommand, and ends the whole batch.
            foreach (SystemBusTransactionRequest req in requests)
            {
                // A request that fails inside HandleCommand adds a null entry instead of stopping
                // the batch, so the requests after it still run.
                transactionResponses.Add(HandleCommand(req, communicationReference));
            }

            return transactionResponses;
        }

        /// <summary>
        /// Handles the disconnect request.
        /// </summary>
        /// <param name="channelId">The channel identifier to integrate.</param>
        /// <param name="request">The request containing the disconnection configurations.</param>
        /// <param name="progress">The progress indicator to indicate the progress of each task.</param>
        /// <returns>
        /// Response indicating the status of the communication request
        /// </returns>
        protected override DisconnectResponse Disconnect(
            string channelId,
            DisconnectRequest request,
            ProgressCallback progress)
        {
            // remove open ChildConnection
            OpenChildConnections.Remove(request.CommunicationReference);

            // The response echoes the removed reference so the caller can match it to the
            // connection it closed.
            return new SystemBusDisconnectResponse(request.CommunicationReference);
        }

        #endregion Overrides

        /// <summary>
        /// Handles the command.
        /// </summary>
        /// <param name="sysBusRequest">The system bus request.</param>
        /// <param name="communicationReference">The communication reference.</param>
        private TransactionResponse HandleCommand(SystemBusTransactionRequest sysBusRequest, Guid communicationReference)
        {
            // Exceptions from both handlers are caught here, including casts and Convert.ToByte
            // overflow while framing, so the caller sees only a null response and the logged
            // message.
            try
            {
                // Only the two IO-Link acyclic call types take the acyclic path; all other
                // requests go to the cyclic handler, which returns null for types it does not
                // know.
                if (sysBusRequest is SystemBusIoLinkCallAcyclicWriteRequest || sysBusRequest is SystemBusIoLinkCallAcyclicReadRequest)
                {
                    return HandleSystemBusAcyclicCommand(sysBusRequest, communicationReference);
                }
                else
                {
                    return HandleSystemBusCyclicCommand(sysBusRequest, communicationReference);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("HandleCommand exception: " + ex.Message, nameof(HandleCommand));
                return null;
            }
        }

        /// <summary>
        /// Handles the system bus cyclic command.
        /// </summary>
        /// <param name="sysBusRequest">The system bus request.</param>
        /// <param name="communicationReference">The communication reference.</param>
        private TransactionResponse HandleSystemBusCyclicCommand(SystemBusTransactionRequest sysBusRequest, Guid communicationReference)
        {
            // A read request carries parameter IDs grouped by data-group name. Process and
            // diagnostic groups cost one block read, module information one device identification
            // request, and any other group one exchange per parameter.
            if (sysBusRequest is SystemBusCyclicModuleDataReadRequest)
            {
                var readParaRequests = sysBusRequest as SystemBusCyclicModuleDataReadRequest;
                var systemBusCyclicModuleDataReadResponse = new SystemBusCyclicModuleDataReadResponse() { CommunicationReference = communicationReference };
                // Results from all groups merge into this one dictionary; Add throws on a key seen
                // twice, and HandleCommand then returns null for the whole read.
                systemBusCyclicModuleDataReadResponse.parameterIdValues = new Dictionary<string, string>();

                foreach (var dataGroup in readParaRequests.RequestParameterIdGroupValue)
                {
                    // A group name that matches none of the first two tests falls to the
                    // per-parameter read in the last branch.
                    if (dataGroup.Key.ToEnum<ModbusCouplerGtwConstant.CouplerModuleDataTypes>() == ModbusCouplerGtwConstant.CouplerModuleDataTypes.ModuleProcessDataInput 
                        || dataGroup.Key.ToEnum<ModbusCouplerGtwConstant.CouplerModuleDataTypes>() == ModbusCouplerGtwConstant.CouplerModuleDataTypes.ModuleDiagnosticData)
                    {
                        HandleSystemBusCyclicReadModuleDiagnosticProcessDataCommand(dataGroup, communicationReference)
                            .ForEach(x => systemBusCyclicModuleDataReadResponse.parameterIdValues.Add(x.Key, x.Value));
                    }
                    else if (dataGroup.Key.ToEnum<ModbusCouplerGtwConstant.CouplerModuleDataTypes>() == ModbusCouplerGtwConstant.CouplerModuleDataTypes.ModuleInformation)
                    {
                        HandleSystemBusReadModuleInformationCommand(dataGroup, communicationReference)
                            .ForEach(x => systemBusCyclicModuleDataReadResponse.parameterIdValues.Add(x.Key, x.Value));
                    }
                    else
                    {
                        HandleSystemBusCyclicReadModuleParameterCommand(dataGroup, communicationReference)
                            .ForEach(x => systemBusCyclicModuleDataReadResponse.parameterIdValues.Add(x.Key, x.Value));
                    }
                }

                return systemBusCyclicModuleDataReadResponse;
            }
            else if (sysBusRequest is SystemBusCyclicModuleDataWriteRequest)
            {
                var writeParaRequests = sysBusRequest as SystemBusCyclicModuleDataWriteRequest;
                var systemBuscyclicModuleDataWriteResponse = new SystemBusCyclicModuleDataWriteResponse() { CommunicationReference = communicationReference };

                // Each parameter is written with its own Modbus request built from its mapping's
                // WriteFunction code; every parameter ID must exist in the child's mapping for the
                // indexer lookup.
                foreach (var para in writeParaRequests.parameterIds)
                {
                    //get coupler Parameter Mapping Details
                    var modbusRegMapping = ((ModbusCouplerChildConnection)OpenChildConnections[communicationReference].ConnectionDetails).ModuleDataModbusRegMapping.ModuleDataModbusRegMappingDetails[para.Key];
                    var cmmFunction = CoreModbusCommunicationFunctions.GetFunction(modbusRegMapping.WriteFunction.Value);

                    // Parameters whose mapping has no address are skipped silently, so the
                    // response does not show that they were not written.
                    if (modbusRegMapping.Address.HasValue)
                    {
                        // The string value is converted to the mapping's DataType before encoding,
                        // and Quantity sets how many registers are written from Address.
                        var request = cmmFunction.CreateModbusRequest(modbusRegMapping.Address.Value, (ushort)modbusRegMapping.Quantity.Value,
                                                                     Extensions.ConvertTo(para.Value, modbusRegMapping.DataType), CoreDeviceCommunication.DeviceDataFormat, modbusRegMapping.DataType);

                        // The device's answer is not inspected, so the write response carries only
                        // the communication reference, whatever the device replied.
                        CoreDeviceCommunication.HandleCommunicationRequests(new FdtList<TransactionRequest> { request },
                                                                            true, 1).OfType<ModbusTransactionResponse>().FirstOrDefault();
                    }
                }

                return systemBuscyclicModuleDataWriteResponse;
            }

            // Request types other than cyclic read or write end here with a null response.
            return null;
        }

        /// <summary>
        /// Handles the System bus diagnostic and processdata command.
        /// </summary>
        /// <param name="dataGroup">The data group.</param>
        /// <param name="communicationReference">The communication reference.</param>
        private Dictionary<string, string> HandleSystemBusCyclicReadModuleDiagnosticProcessDataCommand(IGrouping<string, KeyValuePair<string, (string DataTypes, string Selector)>> dataGroup, Guid communicationReference)
        {
            // The group is read as one block that spans the first to the last mapped register
            // address of the group, in the mapping's enumeration order; each item is then cut out
            // of that block.
            Dictionary<string, string> selectorValues = new Dictionary<string, string>();
            var groupRegMapping = ((ModbusCouplerChildConnection)OpenChildConnections[communicationReference].ConnectionDetails).ModuleDataModbusRegMapping.ModuleDataModbusRegMappingDetails
                .Where(bi => bi.Value.DataGroup == dataGroup.Key.ToEnum<ModbusCouplerGtwConstant.CouplerModuleDataTypes>()).ToList();
            // First throws when the mapping has no entry for this group, and HandleCommand reports
            // that as a null response.
            var startRegAddress = groupRegMapping.First().Value.Address;
            var endRegAddress = groupRegMapping.Last().Value.Address;

            if (endRegAddress.HasValue && startRegAddress.HasValue)
            {
                // The count includes both ends: a group mapped from register 100 to 103 reads 4
                // registers. If either address is missing, no request is sent and an empty
                // dictionary is returned.
                var quantity = (ushort)(endRegAddress - startRegAddress + 1);
                var cmmFunction = CoreModbusCommunicationFunctions.GetFunction(groupRegMapping.First().Value.Function.Value);
                // The block is requested and decoded as raw words, whatever each item's type; the
                // device data format is applied per item below.
                var request = cmmFunction.CreateModbusRequest(startRegAddress.Value, quantity, null, DataFormat.Word, typeof(ushort[]));
                var response = CoreDeviceCommunication.HandleCommunicationRequests(new FdtList<TransactionRequest> { request },
                                                                        true, 1).OfType<ModbusTransactionResponse>().FirstOrDefault();

                if (response != null)
                {
                    var responseValue = (ushort[])cmmFunction.GetModbusResponseValue(response, DataFormat.Word, typeof(ushort[]));
                    foreach (var dataGroupItem in dataGroup)
                    {
                        var itemRegMapping = ((ModbusCouplerChildConnection)OpenChildConnections[communicationReference].ConnectionDetails).ModuleDataModbusRegMapping.ModuleDataModbusRegMappingDetails[dataGroupItem.Key];
                        // Offset of the item inside the block: an item at register 102 in a block
                        // starting at 100 skips 2 words, then takes Quantity words.
                        var start = itemRegMapping.Address - startRegAddress;


                        //Extract register bits if the Start < 16
                        if (itemRegMapping.Start < 16)
                        {
                            // For Start below 16, the item's words are re-encoded in the device
                            // data format and read back as one ushort. ExtractBits is applied with
                            // Start and Position, and the result passes through an int byte array
                            // into the item's DataType.
                            var parseReadValue = Extensions.ConvertToType(
                                Utilities.ConvertTypeToByteArray(
                                    Utilities.ExtractBits(
                                        (ushort)Extensions.ConvertToType(
                                            Utilities.ConvertTypeToByteArray(responseValue.Skip(start.Value).Take(itemRegMapping.Quantity.Value).ToArray(), typeof(ushort[]), CoreDeviceCommunication.DeviceDataFormat).ToArray(),
                                            typeof(ushort), DataFormat.Word),
                                        itemRegMapping.Start.Value, itemRegMapping.Position.Value),
                                    typeof(int), DataFormat.Word).ToArray(),
                                itemRegMapping.DataType, DataFormat.Word);
                            selectorValues.Add(dataGroupItem.Key, parseReadValue.ToString());
                        }
                        else if (itemRegMapping.Start == 16)
                        {    //Parse the ushort registervalue if the start=16
                            // Start of exactly 16 converts the item's words whole into the
                            // DataType. Items with Start above 16, or with no Start, fail both
                            // tests and get no entry.
                            var parseReadValue = Extensions.ConvertToType(
                                Utilities.ConvertTypeToByteArray(responseValue.Skip(start.Value).Take(itemRegMapping.Quantity.Value).ToArray(), typeof(ushort[]), CoreDeviceCommunication.DeviceDataFormat).ToArray(),
                                itemRegMapping.DataType, DataFormat.Word);
                            selectorValues.Add(dataGroupItem.Key, parseReadValue.ToString());
                        }
                    }
                }
                else
                {
                    // If the block gets no response, the group yields null rather than a partial
                    // dictionary.
                    return null;
                }
            }

            return selectorValues;
        }

        /// <summary>
        /// Handles the system bus module information command.
        /// </summary>
        /// <param name="dataGroup">The data group.</param>
        /// <param name="communicationReference">The communication reference.</param>
        private Dictionary<string, string> HandleSystemBusReadModuleInformationCommand(IGrouping<string, KeyValuePair<string, (string DataTypes, string Selector)>> dataGroup, Guid communicationReference)
        {
            Dictionary<string, string> selectorValues = new Dictionary<string, string>();

            // Only the Address of the group's first mapping entry is used; it becomes the
            // identification object ID, cut to a byte by the cast below.
            var moduleSubindex = ((ModbusCouplerChildConnection)OpenChildConnections[communicationReference].ConnectionDetails).ModuleDataModbusRegMapping.ModuleDataModbusRegMappingDetails
           .Where(bi => bi.Value.DataGroup == dataGroup.Key.ToEnum<ModbusCouplerGtwConstant.CouplerModuleDataTypes>()).First().Value.Address;
            if (moduleSubindex.HasValue)
            {
                // ReadDeviceIdCode 0x04 is the Modbus device identification code for reading the
                // single object named by ObjectId.
                var readDeviceIdentificationRequest = new ModbusReadDeviceIdentificationRequest() { ObjectId = (byte)moduleSubindex.Value, ReadDeviceIdCode = 0x04 };
                var response = CoreDeviceCommunication.HandleCommunicationRequests(new FdtList<TransactionRequest> { readDeviceIdentificationRequest },
                                                                       true, 1).OfType<ModbusTransactionResponse>().FirstOrDefault() as ModbusReadDeviceIdentificationResponse;

                // A response with no identification objects returns an empty dictionary, while no
                // response at all returns null.
                if (response != null)
                {
                    if (response.ModbusIdentificationObjects != null)
                    {
                        // Only the first returned object is used: its bytes are read as ASCII and
                        // split on commas, and each item's HighByte indexes that list. With the
                        // text A,B,C, an item whose HighByte is 1 gets B.
                        var objectIdentifierValueMapping = System.Text.Encoding.ASCII.GetString(response.ModbusIdentificationObjects.First().ObjectValue).Split(',');
                        foreach (var dataGroupItem in dataGroup)
                        {
                            var itemRegMapping = ((ModbusCouplerChildConnection)OpenChildConnections[communicationReference].ConnectionDetails).ModuleDataModbusRegMapping.ModuleDataModbusRegMappingDetails[dataGroupItem.Key];
                            selectorValues.Add(dataGroupItem.Key, objectIdentifierValueMapping[itemRegMapping.HighByte.Value]);
                        }
                    }
                }
                else
                {
                    return null;
                }
            }

            return selectorValues;
        }

        /// <summary>
        /// Handles the system bus cyclic read module parameter command.
        /// </summary>
        /// <param name="dataGroup">The data group.</param>
        /// <param name="communicationReference">The communication reference.</param>
        private Dictionary<string, string> HandleSystemBusCyclicReadModuleParameterCommand(IGrouping<string, KeyValuePair<string, (string DataTypes, string Selector)>> dataGroup, Guid communicationReference)
        {
            // Unlike the block read, each parameter gets its own request from its Function,
            // Address, Quantity and DataType, and the device data format is used for both encoding
            // and decoding.
            Dictionary<string, string> selectorValues = new Dictionary<string, string>();

            foreach (var dataGroupItem in dataGroup)
            {
                // get coupler Parameter Mapping Details
                var itemRegMapping = ((ModbusCouplerChildConnection)OpenChildConnections[communicationReference].ConnectionDetails).ModuleDataModbusRegMapping.ModuleDataModbusRegMappingDetails[dataGroupItem.Key];
                var cmmFunction = CoreModbusCommunicationFunctions.GetFunction(itemRegMapping.Function.Value);
                // Casting the nullable Quantity, like reading Address.Value, throws when the
                // mapping lacks the value, and HandleCommand catches that.
                var request = cmmFunction.CreateModbusRequest(itemRegMapping.Address.Value, (ushort)itemRegMapping.Quantity, null, CoreDeviceCommunication.DeviceDataFormat, itemRegMapping.DataType);
                var response = CoreDeviceCommunication.HandleCommunicationRequests(new FdtList<TransactionRequest> { request },
                                                                        true, 1).OfType<ModbusTransactionResponse>().FirstOrDefault();

                if (response != null)
                {
                    var responseValue = cmmFunction.GetModbusResponseValue(response, CoreDeviceCommunication.DeviceDataFormat, itemRegMapping.DataType);
                    selectorValues.Add(dataGroupItem.Key, responseValue.ToString());
                }
                else
                {
                    // The first parameter without a response ends the group with null, and values
                    // already read for earlier parameters are dropped.
                    return null;
                }
            }

            return selectorValues;
        }

        /// <summary>
        /// Handles the system bus acyclic command.
        /// </summary>
        /// <param name="sysBusRequest">The system bus request</param>
        /// <param name="communicationReference">The communication reference.</param>
        private TransactionResponse HandleSystemBusAcyclicCommand(SystemBusTransactionRequest sysBusRequest, Guid communicationReference)
        {
            // The IO-Link call is written to coupler registers as a byte frame, and the coupler is
            // then polled until it reports a result. This list first holds the outgoing frame and
            // later each polled answer.
            List<byte> modbusRequest = new List<byte>();
            Logger.Info($"Slot: {(OpenChildConnections[communicationReference].ConnectionDetails.Address as SystemBusDeviceAddress).Address}", nameof(HandleSystemBusAcyclicCommand));

            if (sysBusRequest is SystemBusIoLinkCallAcyclicWriteRequest)
            {
                var writeRequest = sysBusRequest as SystemBusIoLinkCallAcyclicWriteRequest;
                // The frame starts with the slot address from the connection, then the port, a
                // fixed two-byte value, and a byte that is 2 here and 3 in the read branch.
                modbusRequest.Add((OpenChildConnections[communicationReference].ConnectionDetails.Address as SystemBusDeviceAddress).Address);
                modbusRequest.Add(writeRequest.Port);
                // Reverse turns BitConverter's little-endian output on little-endian hosts into
                // high byte first, the same order used for DevIndex.
                modbusRequest.AddRange(BitConverter.GetBytes((ushort)65098).Reverse().ToArray());
                modbusRequest.Add(2);
                modbusRequest.AddRange(BitConverter.GetBytes(writeRequest.DevIndex).Reverse().ToArray());
                modbusRequest.Add(writeRequest.SubIndex);
                // With no data, a single zero byte is sent in its place, as the read branch always
                // does.
                if (writeRequest.Data != null)
                {
                    modbusRequest.AddRange(writeRequest.Data);
                }
                else
                {
                    modbusRequest.Add(0);
                }
                // The length byte goes at the front and counts itself, hence Count + 1: a 9-byte
                // body gets a leading 10. Convert.ToByte throws for frames over 255 bytes, and
                // HandleCommand turns that into null.
                modbusRequest.Insert(0, Convert.ToByte(modbusRequest.Count + 1));
            }
            else if (sysBusRequest is SystemBusIoLinkCallAcyclicReadRequest)
            {
                var readRequest = sysBusRequest as SystemBusIoLinkCallAcyclicReadRequest;
                modbusRequest.Add((OpenChildConnections[communicationReference].ConnectionDetails.Address as SystemBusDeviceAddress).Address);
                modbusRequest.Add(readRequest.Port);
                modbusRequest.AddRange(BitConverter.GetBytes((ushort)65098).Reverse().ToArray());
                modbusRequest.Add(3);
                modbusRequest.AddRange(BitConverter.GetBytes(readRequest.DevIndex).Reverse().ToArray());
                modbusRequest.Add(readRequest.SubIndex);
                modbusRequest.Add(0);
                modbusRequest.Insert(0, Convert.ToByte(modbusRequest.Count + 1));
            }

            // Function 16 is Modbus Write Multiple Registers. The frame goes to the address listed
            // as Item1 for IoLinkAcyclicWrite, with 0 passed as quantity and the bytes as payload.
            var cmmFunction = CoreModbusCommunicationFunctions.GetFunction(16);
            var request = cmmFunction.CreateModbusRequest(ModbusCouplerGtwConstant.ModbusCouplerRegisterMapping[ModbusCouplerGtwConstant.CouplerModuleDataTypes.IoLinkAcyclicWrite].Item1, (ushort)0, modbusRequest.ToArray(), CoreDeviceCommunication.DeviceDataFormat, typeof(byte[]));
            var response = CoreDeviceCommunication.HandleCommunicationRequests(new FdtList<TransactionRequest> { request }, true, 1).OfType<ModbusTransactionResponse>().FirstOrDefault();

            // Any other response, or none, skips polling and returns null without a log entry.
            if (response is ModbusWriteMultipleRegistersResponse)
            {
                var operateStatus = ModbusCouplerGtwConstant.CouplerAcyclicCmdStatus.Busy;
                // The first poll reads 6 bytes, i.e. 3 input registers, enough to reach byte 0
                // with the answer length and byte 5 with the coupler status.
                var readLength = (int)6;
                var retryCount = 0;

                // Polling continues only while the status is Busy, for at most 40 read answers
                // with 100 ms pauses, about 4 seconds plus transfer time. Any other status ends
                // it.
                while (operateStatus == ModbusCouplerGtwConstant.CouplerAcyclicCmdStatus.Busy && retryCount < 40)
                {
                    // Function 4 is Modbus Read Input Registers at the IoLinkAcyclicRead address;
                    // the current contents of modbusRequest are passed as the payload argument.
                    cmmFunction = CoreModbusCommunicationFunctions.GetFunction(4);
                    request = cmmFunction.CreateModbusRequest(ModbusCouplerGtwConstant.ModbusCouplerRegisterMapping[ModbusCouplerGtwConstant.CouplerModuleDataTypes.IoLinkAcyclicRead].Item1, (ushort)(readLength / 2), modbusRequest.ToArray(), CoreDeviceCommunication.DeviceDataFormat, typeof(byte[]));
                    response = CoreDeviceCommunication.HandleCommunicationRequests(new FdtList<TransactionRequest> { request }, true, 1).OfType<ModbusTransactionResponse>().FirstOrDefault();

                    if (response is ModbusReadInputRegistersResponse)
                    {
                        modbusRequest.Clear();
                        modbusRequest = (cmmFunction.GetModbusResponseValue(response, CoreDeviceCommunication.DeviceDataFormat, typeof(byte[])) as byte[]).ToList();
                        // The polled bytes replace the outgoing frame in modbusRequest, and byte 5
                        // is cast to the status enum.
                        operateStatus = (ModbusCouplerGtwConstant.CouplerAcyclicCmdStatus)modbusRequest[5];

                        // Complete state Change detection
                        if (operateStatus == ModbusCouplerGtwConstant.CouplerAcyclicCmdStatus.IO)
                        {
                            // At status IO, byte 0 gives the full answer length, and the answer is
                            // reread in whole registers: 11 bytes need Math.Ceiling(11 / 2.0) = 6
                            // registers. A length of 0 leaves the status at IO, which ends the
                            // loop and returns null after the error log.
                            readLength = modbusRequest[0];
                            if (readLength != 0)
                            {
                                request = cmmFunction.CreateModbusRequest(ModbusCouplerGtwConstant.ModbusCouplerRegisterMapping[ModbusCouplerGtwConstant.CouplerModuleDataTypes.IoLinkAcyclicRead].Item1, (ushort)Math.Ceiling((double)readLength / 2), modbusRequest.ToArray(), CoreDeviceCommunication.DeviceDataFormat, typeof(byte[]));
                                response = CoreDeviceCommunication.HandleCommunicationRequests(new FdtList<TransactionRequest> { request }, true, 1).OfType<ModbusTransactionResponse>().FirstOrDefault();

                                if (response is ModbusReadInputRegistersResponse)
                                {
                                    modbusRequest.Clear();
                                    modbusRequest = (cmmFunction.GetModbusResponseValue(response, CoreDeviceCommunication.DeviceDataFormat, typeof(byte[])) as byte[]).ToList();
                                    if (sysBusRequest is SystemBusIoLinkCallAcyclicWriteRequest)
                                    {
                                        var writeResponse = new SystemBusIoLinkCallAcyclicWriteResponse();
                                        writeResponse.CommunicationReference = communicationReference;
                                        writeResponse.ErrorInformation = null;
                                        // Port is byte 2 and SubIndex byte 9. DevIndex is bytes 7
                                        // and 8, high byte first, which the swapped array decodes
                                        // on a little-endian host: 0x01 then 0x02 gives 258.
                                        writeResponse.Port = modbusRequest[2];
                                        writeResponse.DevIndex = BitConverter.ToUInt16(new Byte[] { modbusRequest[8], modbusRequest[7] }, 0);
                                        writeResponse.SubIndex = modbusRequest[9];

                                        return writeResponse;
                                    }
                                    else
                                    {
                                        var readResponse = new SystemBusIoLinkCallAcyclicReadResponse();
                                        readResponse.CommunicationReference = communicationReference;
                                        readResponse.ErrorInformation = null;
                                        readResponse.Port = modbusRequest[2];
                                        readResponse.DevIndex = BitConverter.ToUInt16(new Byte[] { modbusRequest[8], modbusRequest[7] }, 0);
                                        readResponse.SubIndex = modbusRequest[9];
                                        // Data runs from byte 10 up to the length in byte 0: a
                                        // length of 14 yields the 4 bytes at positions 10 to 13.
                                        readResponse.Data = modbusRequest.GetRange(10, modbusRequest[0] - 10).ToArray();
                                        return readResponse;
                                    }
                                }

                                // A failed follow-up read ends the loop as Error with no retry.
                                operateStatus = ModbusCouplerGtwConstant.CouplerAcyclicCmdStatus.Error;
                            }
                        }

                        // The counter advances only after a read answer, so only Busy answers use
                        // up retries; a non-read response ends the loop at once.
                        retryCount++;
                        System.Threading.Thread.Sleep(100);
                    }
                    else
                    {
                        operateStatus = ModbusCouplerGtwConstant.CouplerAcyclicCmdStatus.Error;
                    }
                }

                // Reached whenever polling ends without a result, through Error, exhausting
                // retries while Busy, or any other status; the method then returns null.
                Logger.Error($"Coupler status: {operateStatus}, RetryCount: {retryCount}, Slot: {(OpenChildConnections[communicationReference].ConnectionDetails.Address as SystemBusDeviceAddress).Address}", nameof(HandleSystemBusAcyclicCommand));
            }
            return null;
        }
    }
}
