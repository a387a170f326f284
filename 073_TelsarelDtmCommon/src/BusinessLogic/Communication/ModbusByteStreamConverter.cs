/*
 * Translates typed Modbus transaction requests into RTU byte frames, and parses received RTU
 * frames back into typed transaction responses, both through one ModbusRtuTransport instance.
 * Outgoing requests are dispatched by runtime type to a ConvertToBytes overload that builds the
 * matching protocol request with the fixed slave address and hands it to the transport for
 * framing. For register reads and writes the caller also gets the byte length the reply should
 * have. Incoming frames are dispatched on the function code byte, with a second dispatch on the
 * MEI type byte for encapsulated transport; a function code above 128 is treated as an exception
 * reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt;
using Cynorix.Communication.Modbus;
using Telsarel.Dtm.Common.BusinessLogic.Communication.NModbus;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    public class ModbusByteStreamConverter : IModbusByteStreamConverter
    {
        /// <summary>
        /// Every outgoing frame is addressed to slave 1, whatever the request contains.
        /// </summary>
        private const byte SlaveAddress = 1;
        /// <summary>
        /// One transport instance is used by every framing and parsing call of this converter.
        /// </summary>
        private readonly ModbusRtuTransport _modbusRtuTransport = new ModbusRtuTransport();
        
        /// <summary>
        /// Returns the framed request, and through expectedReponseLength the number of bytes a
        /// complete reply should contain, or null when no fixed length is promised. The type checks
        /// run in the order written, and the first match returns.
        /// </summary>
        public virtual byte[] ConvertToByteStream(ModbusTransactionRequest modbusTransactionRequest, out uint? expectedReponseLength)
        {
            if (modbusTransactionRequest is ModbusEncapsulatedInterfaceTransportRequest encapsulatedInterfaceTransportRequest)
            {
                expectedReponseLength = null; //not required for TorteVo
                return ConvertToBytes(encapsulatedInterfaceTransportRequest);
            };

            if (modbusTransactionRequest is ModbusReadDeviceIdentificationRequest readDeviceIdentification)
            {
                // Device identification replies carry a variable number of objects, so no length
                // is given.
                expectedReponseLength = null;
                return ConvertToBytes(readDeviceIdentification);
            };

            if (modbusTransactionRequest is ModbusReadHoldingRegistersRequest readHoldingRegisters)
            {
                // An RTU read reply is address, function code, byte count, two bytes per register
                // and a two-byte CRC: for Quantity 10 that is 1 + 1 + 1 + 20 + 2 = 25 bytes.
                expectedReponseLength = 5u + readHoldingRegisters.Quantity * 2u;
                return ConvertToBytes(readHoldingRegisters);
            };

            if (modbusTransactionRequest is ModbusReadInputRegistersRequest readInputRegisters)
            {
                // Same layout as the holding-register reply: Quantity 3 gives 5 + 6 = 11 bytes.
                expectedReponseLength = 5u + readInputRegisters.Quantity * 2u;
                return ConvertToBytes(readInputRegisters);
            };
            
            if (modbusTransactionRequest is ModbusWriteMultipleRegistersRequest writeMultipleRegisters)
            {
                // The write-multiple reply echoes address, function code, start address and
                // quantity, then the CRC: 1 + 1 + 2 + 2 + 2 = 8 bytes, however many registers were
                // written.
                expectedReponseLength = 8;
                return ConvertToBytes(writeMultipleRegisters);
            };

            if (modbusTransactionRequest is ModbusWriteSingleRegisterRequest writeSingleRegisters)
            {
                // The write-single reply echoes the register address and value, which also totals
                // 8 bytes.
                expectedReponseLength = 8;
                return ConvertToBytes(writeSingleRegisters);
            };
            // Any other request type ends here, ModbusPrivateRequest included; its protected
            // ConvertToBytes overload can be called from a derived class, which can also override
            // this virtual method.
            throw new InvalidOperationException("Request type not implemented.");
        }

        /// <summary>
        /// Sets a timeout of 1000 for every request type and then calls the two-argument overload;
        /// that call is virtual, so a subclass that overrides that overload also changes what this
        /// one returns.
        /// </summary>
        public virtual byte[] ConvertToByteStream(ModbusTransactionRequest modbusTransactionRequest, out uint? expectedReponseLength, out uint timeOut)
        {
            timeOut = 1000;
            return ConvertToByteStream(modbusTransactionRequest, out expectedReponseLength);
        }

        /// <summary>
        /// Maps a complete received frame to a typed response. Register values, MEI data and
        /// identification fields are copied into the result, while write and private replies come
        /// back as empty response objects. Codes that no branch handles, and unknown MEI types,
        /// reach the InvalidOperationException at the end.
        /// </summary>
        public ModbusTransactionResponse ConvertToModbusTransaction(byte[] responseData)
        {
            //TorteVo does not return data at index 0. Therefore functionCode is index 1
            var functionCode = responseData[1];
            switch (functionCode)
            {
                case (byte)ModbusService.ReadHoldingRegisters:
                     // The whole frame, not just its payload, goes to the transport, which
                     // produces the parsed register data.
                     var readHoldingResponse = (ReadHoldingInputRegistersResponse)_modbusRtuTransport.CreateResponse<ReadHoldingInputRegistersResponse> (responseData);
                    return new ModbusReadHoldingRegistersResponse
                    {
                        RegisterValues = readHoldingResponse.Data.ToArray()
                    };
                // Input-register replies are parsed with the holding-register response type,
                // because both carry a byte count followed by register values; only the returned
                // wrapper differs.
                case (byte)ModbusService.ReadInputRegisters:
                    var readInputResponse = (ReadHoldingInputRegistersResponse)_modbusRtuTransport.CreateResponse<ReadHoldingInputRegistersResponse> (responseData);
                    return new ModbusReadInputRegistersResponse()
                    {
                        RegisterValues = readInputResponse.Data.ToArray()
                    };
                case (byte)ModbusService.WriteSingleRegister:
                    //do not return value any data
                    var writeSingleResponse = (WriteSingleRegisterRequestResponse)_modbusRtuTransport.CreateResponse<WriteSingleRegisterRequestResponse>(responseData);
                    // The echoed address and value are not copied, so callers learn only that the
                    // write was acknowledged.
                    return new ModbusWriteSingleRegisterResponse()
                    {
                    };
                case (byte)ModbusService.WriteMultipleRegiters:
                    //no return values
                    var writeResponse = (WriteMultipleRegistersResponse)_modbusRtuTransport.CreateResponse<WriteMultipleRegistersResponse>(responseData);
                    return new ModbusWriteMultipleRegistersResponse()
                    {
                    };
                
                case (byte) ModbusService.EncapsulatedInterfaceTransport:
                    // The MEI type byte directly follows the function code, so under the same
                    // offset it sits at index 2.
                    var meiType = responseData[2];
                    switch (meiType)
                    {
                        // MEI type 0x0D is returned as its raw MEI type and data, with no further
                        // interpretation.
                        case 0x0D:
                            var encapsulatedInterfaceTransportResponse =
                                (EncapsulatedInterfaceTransportRequestResponse) _modbusRtuTransport
                                    .CreateResponse<
                                        EncapsulatedInterfaceTransportRequestResponse
                                    >(responseData);
                            
                            return new ModbusEncapsulatedInterfaceTransportResponse()
                            {
                                MeiType = encapsulatedInterfaceTransportResponse.MeiType,
                                MeiData = encapsulatedInterfaceTransportResponse.MeiData
                            };
                        
                        // MEI type 0x0E selects the device identification parse.
                        case 0x0E:
                            var readDeviceIdentificationResponse =
                                (ReadDeviceIdentificationResponse) _modbusRtuTransport
                                    .CreateResponse<
                                        ReadDeviceIdentificationResponse
                                    >
                                        (
                                            responseData);
                            // The header fields are copied one to one; MoreFollows and
                            // NextObjectId let a caller send a follow-up request when the device
                            // splits its objects across several replies.
                            var deviceIdentificationResponse = new ModbusReadDeviceIdentificationResponse()
                            {
                                ReadDeviceIdCode = readDeviceIdentificationResponse.ReadDeviceIdCode,
                                ConformityLevel = readDeviceIdentificationResponse.ConformityLevel,
                                MoreFollows = readDeviceIdentificationResponse.MoreFollows,
                                NextObjectId = readDeviceIdentificationResponse.NextObjectId,
                                NumberOfObjects = readDeviceIdentificationResponse.NumberOfObjects,
                            };
                            // The projection is lazy and is enumerated once by AddRange, turning
                            // each parsed object into an identification object with the same id
                            // and value.
                            var identificationObjects = readDeviceIdentificationResponse.Objects.Select(o =>
                                new ModbusIdentificationObject(o.ObjectId, o.ObjectValue));
                            deviceIdentificationResponse.ModbusIdentificationObjects = new FdtList<ModbusIdentificationObject>();
                            deviceIdentificationResponse.ModbusIdentificationObjects.AddRange(identificationObjects);
                            return deviceIdentificationResponse;
                    }
                    // Any MEI type other than 0x0D and 0x0E leaves the switch here and reaches the
                    // final throw.
                    break;
                
                case (byte)ModbusService.PrivateService:
                    var encapsulatedPrivateLayeredScenario = (PrivateRequestResponse)_modbusRtuTransport.CreateResponse<PrivateRequestResponse>(responseData);
                    // Private replies come back as an empty ModbusPrivateResponse.
                    return new ModbusPrivateResponse()
                    {
                    };
                    
                    
                // An exception reply sets bit 7 of the function code it answers. A code of exactly
                // 128, and any unhandled code below it, falls through to the throw.
                default:
                    //slave exception scenario
                    if (functionCode > 128)
                    {
                        // The base service is recovered by clearing bit 7: 0x83 & 0x7F = 0x03,
                        // which maps to ReadHoldingRegisters.
                        var exceptionResponse = (SlaveExceptionResponse) _modbusRtuTransport.CreateResponse<SlaveExceptionResponse>(responseData);
                        return new ModbusExceptionResponse()
                        {
                            ModbusExceptionCode = exceptionResponse.SlaveExceptionCode,
                            ModbusService = FunctionCodeToServiceEnum((byte)(exceptionResponse.FunctionCode & 0x7F))
                        };
                    }
                    break;
            }
            throw new InvalidOperationException("Modbus Function Code is not implemented.");
        }

        /// <summary>
        /// Maps the base function code of an exception reply to the service enum. Codes missing
        /// from the list, such as 0x09 or anything above 0x2B, throw ArgumentOutOfRangeException,
        /// and that exception leaves ConvertToModbusTransaction in place of its
        /// InvalidOperationException.
        /// </summary>
        private static ModbusServiceEnum FunctionCodeToServiceEnum(byte functionCode)
        {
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
                    //only simple function codes are implemented
                    throw new ArgumentOutOfRangeException();
            }
        }

        private byte[] ConvertToBytes(ModbusWriteSingleRegisterRequest request)
        {
            var modbusRequest = new WriteSingleRegisterRequestResponse(SlaveAddress, request.OutputAddress, request.SingleRegister);
            return _modbusRtuTransport.BuildMessageFrame(modbusRequest);
        }

        private byte[] ConvertToBytes(ModbusWriteMultipleRegistersRequest request)
        {
            // The registers are written starting at OutputAddress, in the order they appear in
            // RegisterValues.
            var modbusRequest = new WriteMultipleRegistersRequest(SlaveAddress, request.OutputAddress,
                new Modbus.Data.RegisterCollection(request.RegisterValues));
            return _modbusRtuTransport.BuildMessageFrame(modbusRequest);
        }

        private byte[] ConvertToBytes(ModbusReadInputRegistersRequest request)
        {
            // Input and holding reads share one protocol request class; the function code passed
            // as the first argument selects which service the frame carries.
            var modbusRequest = new ReadHoldingInputRegistersRequest((byte)ModbusService.ReadInputRegisters, SlaveAddress, request.StartAddress, request.Quantity);
            return _modbusRtuTransport.BuildMessageFrame(modbusRequest);
        }
        
        private byte[] ConvertToBytes(ModbusReadHoldingRegistersRequest request)
        {
            var modbusRequest = new ReadHoldingInputRegistersRequest((byte)ModbusService.ReadHoldingRegisters, SlaveAddress, request.StartAddress, request.Quantity);
            return _modbusRtuTransport.BuildMessageFrame(modbusRequest);
        }

        private byte[] ConvertToBytes(ModbusReadDeviceIdentificationRequest request)
        {
            var modbusRequest = new ReadDeviceIdentificationRequest(SlaveAddress, request.ReadDeviceIdCode, request.ObjectId);
            return _modbusRtuTransport.BuildMessageFrame(modbusRequest);
        }
        
        private byte[] ConvertToBytes(ModbusEncapsulatedInterfaceTransportRequest request)
        {
            var modbusRequest = new EncapsulatedInterfaceTransportRequestResponse(SlaveAddress, request.MeiType, request.MeiData);
            return _modbusRtuTransport.BuildMessageFrame(modbusRequest);
        }
        
        protected byte[] ConvertToBytes(ModbusPrivateRequest request)
        {
            // Wraps the request's PrivateRequest payload for framing with the same fixed slave
            // address.
            var modbusRequest = new PrivateRequest(SlaveAddress, request.PrivateRequest);
            return _modbusRtuTransport.BuildMessageFrame(modbusRequest);
        }
    }
}
