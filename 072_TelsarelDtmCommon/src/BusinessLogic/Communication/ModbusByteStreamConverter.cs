/*
 * Translates between the host's Modbus transaction objects and Modbus RTU byte frames, using one
 * NModbus RTU transport for both directions. For sending, ConvertToByteStream picks a private
 * ConvertToBytes overload by the runtime type of the request. That overload builds the matching
 * NModbus message addressed to slave 1 and has the transport frame it, while the caller learns the
 * expected reply length where it can be predicted. For receiving, ConvertToModbusTransaction reads
 * the function code at byte 1, and the MEI type at byte 2 for code 43, then lets the transport
 * parse the frame and copies the parsed fields into host response objects. Exception replies are
 * mapped back to the failed service through FunctionCodeToServiceEnum.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    using Cynorix.Communication.Modbus;
    using System;
    using NModbus;
    using global::Modbus.Message;
    using System.Linq;

    /// <summary>
    /// An IModbusByteStreamConverter that serializes/deserializes Modbus RTU frames.
    /// </summary>
    public class ModbusByteStreamConverter : IModbusByteStreamConverter
    {
        /// <summary>
        /// Every frame built here carries slave address 1, whatever device the request was meant
        /// for.
        /// </summary>
        private const byte SlaveAddress = 1;

        /// <summary>
        /// Shared by both directions: BuildMessageFrame produces outgoing frames and CreateResponse
        /// parses received ones.
        /// </summary>
        private readonly NModbus.ModbusRtuTransport _modbusRtuTransport = new NModbus.ModbusRtuTransport();

        /// <summary>
        /// Converts a modbus transaction to a byte stream in order to send the request to the device.
        /// </summary>
        /// <param name="modbusTransactionRequest">The modbus transaction to convert.</param>
        /// <param name="expectedReponseLength">The length of the expected modbus response. If this is null, the response length cannot be predicted for the given request.</param>
        /// <returns>The byte[] with the converted request.</returns>
        /// <exception cref="InvalidOperationException">Thrown when the request type is not supported.</exception>
        public byte[] ConvertToByteStream(ModbusTransactionRequest modbusTransactionRequest, out uint? expectedReponseLength)
        {
            // The type tests run in this order and the first match wins; a null request matches
            // none and reaches the throw at the end. Encapsulated transport and device
            // identification replies have variable length, so null is reported for them.
            if (modbusTransactionRequest is ModbusEncapsulatedInterfaceTransportRequest request)
            {
                expectedReponseLength = null;
                return ConvertToBytes(request);
            }

            if (modbusTransactionRequest is ModbusReadDeviceIdentificationRequest readDeviceIdentificationRequest)
            {
                expectedReponseLength = null;
                return ConvertToBytes(readDeviceIdentificationRequest);
            }

            if (modbusTransactionRequest is ModbusReadHoldingRegistersRequest readHoldingRegistersRequest)
            {
                // A read reply is address (1) + function (1) + byte count (1) + 2 bytes per
                // register + CRC (2), so 5 + 2n; for example, Quantity 10 gives 25 bytes.
                expectedReponseLength = 5u + (readHoldingRegistersRequest.Quantity * 2u);
                return ConvertToBytes(readHoldingRegistersRequest);
            }

            if (modbusTransactionRequest is ModbusReadInputRegistersRequest readInputRegistersRequest)
            {
                expectedReponseLength = 5u + (readInputRegistersRequest.Quantity * 2u);
                return ConvertToBytes(readInputRegistersRequest);
            }

            if (modbusTransactionRequest is ModbusWriteMultipleRegistersRequest writeMultipleRegistersRequest)
            {
                // A write-multiple reply echoes address, function, start address (2), quantity (2)
                // and CRC (2), giving 8 bytes no matter how many registers were written.
                expectedReponseLength = 8u;
                return ConvertToBytes(writeMultipleRegistersRequest);
            }

            if (modbusTransactionRequest is ModbusWriteSingleRegisterRequest writeSingleRegisterRequest)
            {
                // A write-single reply echoes address, function, register address (2), value (2)
                // and CRC (2), also giving 8 bytes.
                expectedReponseLength = 8u;
                return ConvertToBytes(writeSingleRegisterRequest);
            }

            if (modbusTransactionRequest is ModbusReadWriteRegistersRequest readWriteRegistersRequest)
            {
                // Only the read half returns data, so the reply size depends on ReadQuantity alone
                // and the written values do not change it.
                expectedReponseLength = 5u + (readWriteRegistersRequest.ReadQuantity * 2u);
                return ConvertToBytes(readWriteRegistersRequest);
            }

            throw new InvalidOperationException("Request type not implemented.");
        }

        /// <summary>
        /// Converts a byte stream from a device to a modbus transaction.
        /// </summary>
        /// <param name="responseData">The byte array of the response.
        /// </param>
        /// <returns>
        /// The modbus transaction corresponding to the byte stream.
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown when the function code is not supported.</exception>
        /// <summary>
        /// Every request gets the same timeout of 1000; derived classes may override this.
        /// </summary>
        public virtual byte[] ConvertToByteStream(ModbusTransactionRequest modbusTransactionRequest, out uint? expectedReponseLength, out uint timeOut)
        {
            timeOut = 1000;
            // The length comes from the two-out overload, so an override that only changes the
            // timeout still gets the same per-type lengths.
            return ConvertToByteStream(modbusTransactionRequest, out expectedReponseLength);
        }

        public ModbusTransactionResponse ConvertToModbusTransaction(byte[] responseData)
        {
            // In an RTU frame, byte 0 is the slave address and byte 1 is the function code; a
            // frame shorter than two bytes throws IndexOutOfRangeException here.
            var modbusFunctionCode = responseData[1];

            switch (modbusFunctionCode)
            {
                case 3:
                    // Codes 3, 4 and 23 all parse with the same NModbus response type, because
                    // each reply is a byte count followed by register words.
                    var readHoldingRegistersResponse = (ReadHoldingInputRegistersResponse)_modbusRtuTransport.CreateResponse<ReadHoldingInputRegistersResponse>(responseData);
                    return new ModbusReadHoldingRegistersResponse { RegisterValues = readHoldingRegistersResponse.Data.ToArray() };
                case 4:
                    var readInputRegistersResponse = (ReadHoldingInputRegistersResponse)_modbusRtuTransport.CreateResponse<ReadHoldingInputRegistersResponse>(responseData);
                    return new ModbusReadInputRegistersResponse { RegisterValues = readInputRegistersResponse.Data.ToArray() };
                case 6:
                    // The parsed write reply is discarded and an empty host response is returned,
                    // so no echoed address or value reaches the caller.
                    _modbusRtuTransport.CreateResponse<WriteSingleRegisterRequestResponse>(responseData);
                    return new ModbusWriteSingleRegisterResponse();
                case 16:
                    _modbusRtuTransport.CreateResponse<WriteMultipleRegistersResponse>(responseData);
                    return new ModbusWriteMultipleRegistersResponse();
                case 23:
                    var readWriteRegistersResponse = (ReadHoldingInputRegistersResponse)_modbusRtuTransport.CreateResponse<ReadHoldingInputRegistersResponse>(responseData);
                    return new ModbusReadWriteRegistersResponse { ReadRegisterValues = readWriteRegistersResponse.Data.ToArray() };
                case 43:
                    // For function 43, byte 2 is the MEI type; only 13 and 14 are handled.
                    var subFunctionCode = responseData[2];
                    switch (subFunctionCode)
                    {
                        case 13:
                            // The local response type keeps frame bytes 2 up to the CRC, so the
                            // MEI type and data arrive without the address, function code or two
                            // CRC bytes.
                            var encapsulatedInterfaceTransportResponse = (EncapsulatedInterfaceTransportRequestResponse)_modbusRtuTransport.CreateResponse<EncapsulatedInterfaceTransportRequestResponse>(responseData);
                            return new ModbusEncapsulatedInterfaceTransportResponse
                            {
                                MeiType = encapsulatedInterfaceTransportResponse.MeiType,
                                MeiData = encapsulatedInterfaceTransportResponse.MeiData
                            };
                        case 14:
                            var readDeviceIdentificationResponse = (ReadDeviceIdentificationResponse)_modbusRtuTransport.CreateResponse<ReadDeviceIdentificationResponse>(responseData);
                            var modbusReadDeviceIdentificationResponse = new ModbusReadDeviceIdentificationResponse
                            {
                                ReadDeviceIdCode = readDeviceIdentificationResponse.ReadDeviceIdCode,
                                ConformityLevel = readDeviceIdentificationResponse.ConformityLevel,
                                MoreFollows = readDeviceIdentificationResponse.MoreFollows,
                                NextObjectId = readDeviceIdentificationResponse.NextObjectId,
                                NumberOfObjects = readDeviceIdentificationResponse.NumberOfObjects
                            };
                            // Select is lazy; AddRange enumerates it once into the new FdtList, so
                            // the host list holds only the objects contained in this one reply.
                            var newObjects = readDeviceIdentificationResponse.Objects.Select(o => new ModbusIdentificationObject(o.ObjectId, o.ObjectValue));
                            modbusReadDeviceIdentificationResponse.ModbusIdentificationObjects = new Fdt.FdtList<ModbusIdentificationObject>();
                            modbusReadDeviceIdentificationResponse.ModbusIdentificationObjects.AddRange(newObjects);
                            return modbusReadDeviceIdentificationResponse;
                    }

                    // An MEI type other than 13 or 14 leaves the switch and reaches the throw
                    // below.
                    break;
                default:
                    // Exception replies set the high bit of the function code, so a failed read of
                    // holding registers (3) arrives as 0x83 (131), and masking with 0x7F recovers
                    // 3, which maps to ReadHoldingRegisters.
                    if (modbusFunctionCode > 128)
                    {
                        var exceptionResponse = (SlaveExceptionResponse)_modbusRtuTransport.CreateResponse<SlaveExceptionResponse>(responseData);
                        return new ModbusExceptionResponse
                        {
                            ModbusExceptionCode = exceptionResponse.SlaveExceptionCode,
                            ModbusService = FunctionCodeToServiceEnum((byte)(exceptionResponse.FunctionCode & 0x7F))
                        };
                    }

                    break;
            }

            // Reached for unknown function codes at or below 128 and for unknown MEI types under
            // code 43.
            throw new InvalidOperationException("Modbus Function Code is not implemented.");
        }

        /// <summary>
        /// Converts the Modbus Function Code to an Enum.
        /// </summary>
        /// <param name="functionCode">The Modbus Function Code.</param>
        /// <returns>The enum representation of the Modbus Function Code.</returns>
        private static ModbusServiceEnum FunctionCodeToServiceEnum(byte functionCode)
        {
            // Covers the listed public Modbus function codes; any other code throws
            // ArgumentOutOfRangeException, which escapes from ConvertToModbusTransaction when a
            // device sends an exception reply for an unlisted code.
            switch (functionCode)
            {
                case 0x01:
                    return ModbusServiceEnum.ReadCoils;
                case 0x02:
                    return ModbusServiceEnum.ReadDiscreteInputs;
                case 0x03:
                    return ModbusServiceEnum.ReadHoldingRegisters;
                case 0x04:
                    return ModbusServiceEnum.ReadInputRegisters;
                case 0x05:
                    return ModbusServiceEnum.WriteSingleCoil;
                case 0x06:
                    return ModbusServiceEnum.WriteSingleRegister;
                case 0x07:
                    return ModbusServiceEnum.ReadExceptionStatus;
                case 0x08:
                    return ModbusServiceEnum.Diagnostics;
                case 0x0B:
                    return ModbusServiceEnum.GetCommEventCounter;
                case 0x0C:
                    return ModbusServiceEnum.GetCommEventLog;
                case 0x0F:
                    return ModbusServiceEnum.WriteMultipleCoils;
                case 0x10:
                    return ModbusServiceEnum.WriteMultipleRegisters;
                case 0x11:
                    return ModbusServiceEnum.ReportServerId;
                case 0x14:
                    return ModbusServiceEnum.ReadFileRecordRequest;
                case 0x15:
                    return ModbusServiceEnum.WriteFileRecordRequest;
                case 0x16:
                    return ModbusServiceEnum.MaskWriteRegister;
                case 0x17:
                    return ModbusServiceEnum.ReadWriteMultipleRegisters;
                case 0x18:
                    return ModbusServiceEnum.ReadFifoQueue;
                case 0x2B:
                    return ModbusServiceEnum.EncapsulatedInterfaceTransport;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private byte[] ConvertToBytes(ModbusWriteSingleRegisterRequest request)
        {
            // The NModbus message type fixes function code 6; OutputAddress is the register
            // address and SingleRegister is its new value.
            var writeSingleRegisterRequestResponse = new WriteSingleRegisterRequestResponse(SlaveAddress, request.OutputAddress, request.SingleRegister);
            return _modbusRtuTransport.BuildMessageFrame(writeSingleRegisterRequestResponse);
        }

        private byte[] ConvertToBytes(ModbusWriteMultipleRegistersRequest request)
        {
            // The register values are wrapped in the RegisterCollection that the NModbus write
            // request takes as its data.
            var writeMultipleRegistersRequest = new WriteMultipleRegistersRequest(SlaveAddress, request.OutputAddress, new global::Modbus.Data.RegisterCollection(request.RegisterValues));
            return _modbusRtuTransport.BuildMessageFrame(writeMultipleRegistersRequest);
        }

        private byte[] ConvertToBytes(ModbusReadInputRegistersRequest request)
        {
            // One NModbus request class serves both reads; its first argument is the function
            // code, 4 here for input registers and 3 below for holding registers.
            var request1 = new ReadHoldingInputRegistersRequest(4, SlaveAddress, request.StartAddress, request.Quantity);
            return _modbusRtuTransport.BuildMessageFrame(request1);
        }

        private byte[] ConvertToBytes(ModbusReadHoldingRegistersRequest request)
        {
            var request1 = new ReadHoldingInputRegistersRequest(3, SlaveAddress, request.StartAddress, request.Quantity);
            return _modbusRtuTransport.BuildMessageFrame(request1);
        }

        private byte[] ConvertToBytes(ModbusReadDeviceIdentificationRequest request)
        {
            // The request carries the read device ID code and ObjectId, the object at which the
            // device starts listing.
            var request1 = new NModbus.ReadDeviceIdentificationRequest(
                SlaveAddress,
                request.ReadDeviceIdCode,
                request.ObjectId);
            return _modbusRtuTransport.BuildMessageFrame(request1);
        }

        private byte[] ConvertToBytes(ModbusEncapsulatedInterfaceTransportRequest request)
        {
            // The local message type writes function code 43, then MeiType as the first data byte,
            // followed by MeiData.
            var request1 = new NModbus.EncapsulatedInterfaceTransportRequestResponse(
                SlaveAddress,
                request.MeiType,
                request.MeiData);
            return _modbusRtuTransport.BuildMessageFrame(request1);
        }

        private byte[] ConvertToBytes(ModbusReadWriteRegistersRequest request)
        {
            // The read range comes before the write range and its values, matching the field order
            // of a function 23 request.
            var readWriteRegistersRequest = new ReadWriteMultipleRegistersRequest(
                SlaveAddress,
                request.ReadStartAddress,
                request.ReadQuantity,
                request.WriteStartAddress,
                new global::Modbus.Data.RegisterCollection(request.WriteRegisterValues));
            return _modbusRtuTransport.BuildMessageFrame(readWriteRegistersRequest);
        }
    }
}
