/*
 * Translates between typed Modbus transaction objects and raw Modbus RTU byte frames. Outgoing
 * requests are dispatched by their runtime type to a private ConvertToBytes overload. That
 * overload wraps the request in a library message addressed to slave 1 and has the shared RTU
 * transport build the frame. The dispatcher also reports how many response bytes to expect when
 * that length is fixed. Incoming frames go the other way: ConvertToModbusTransaction reads the
 * function code, lets the same transport parse the frame, and copies the relevant fields into the
 * matching transaction response type, with exception frames mapped back to a service enum.
 */
using Modbus.Message;
using Cynorix.Communication.Modbus;
using Modbus.Data;
using System;
using System.Linq;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Modbus.NModbus;

namespace Telsarel.Dtm.Common.BusinessLogic.Modbus
{
    public class ModbusByteStreamConverter : IModbusByteStreamConverter
    {
        #region Members

        /// <summary>
        /// One transport instance is used both for framing requests and for parsing responses; it
        /// is created with the converter and never replaced.
        /// </summary>
        private readonly ModbusRtuTransport _modbusRtuTransport = new ModbusRtuTransport();
        /// <summary>
        /// Every request built in this class is addressed to this slave address.
        /// </summary>
        private const byte SlaveAddress = 1;

        #endregion Members

        #region Interface IModbusByteStreamConverter

        /// <summary>
        /// Unknown request types throw InvalidOperationException, so a new request class needs both
        /// a case here and a ConvertToBytes overload.
        /// </summary>
        public byte[] ConvertToByteStream(ModbusTransactionRequest modbusTransactionRequest,out uint? expectedReponseLength)
        {
            switch (modbusTransactionRequest)
            {
                case ModbusEncapsulatedInterfaceTransportRequest modbusEncapsulatedInterfaceTransportRequest:
                    // MEI transport and device identification responses vary in length, so null is
                    // reported instead of a byte count.
                    expectedReponseLength = null;
                    return ConvertToBytes(modbusEncapsulatedInterfaceTransportRequest);
                case ModbusReadDeviceIdentificationRequest modbusReadDeviceIdentificationRequest:
                    expectedReponseLength = null;
                    return ConvertToBytes(modbusReadDeviceIdentificationRequest);
                // The expected length is a whole RTU response frame: address, function code and
                // byte count (3 bytes), two data bytes per register, and a 2-byte CRC. For
                // example, Quantity 10 gives 5 + 20 = 25 bytes.
                case ModbusReadHoldingRegistersRequest modbusReadHoldingRegistersRequest:
                    //Quantity of registers (in 16-bit words)
                    expectedReponseLength = 5u + (modbusReadHoldingRegistersRequest.Quantity * 2u); 
                    return ConvertToBytes(modbusReadHoldingRegistersRequest);
                // Input register reads answer with the same layout as holding register reads, so
                // the same formula applies.
                case ModbusReadInputRegistersRequest modbusReadInputRegistersRequest:
                    //Quantity of registers (in 16-bit words)
                    expectedReponseLength = 5u + (modbusReadInputRegistersRequest.Quantity * 2u);
                    return ConvertToBytes(modbusReadInputRegistersRequest);
                // Write responses echo the address and the quantity or value: address, function
                // code, two 16-bit fields and CRC make a fixed 8 bytes.
                case ModbusWriteMultipleRegistersRequest modbusWriteMultipleRegistersRequest:
                    expectedReponseLength = 8;
                    return ConvertToBytes(modbusWriteMultipleRegistersRequest);
                case ModbusWriteSingleRegisterRequest modbusWriteSingleRegisterRequest:
                    expectedReponseLength = 8;
                    return ConvertToBytes(modbusWriteSingleRegisterRequest);
                // Only the read part returns data, so the length depends on ReadQuantity alone;
                // ReadQuantity 4 gives 13 bytes no matter how many registers are written.
                case ModbusReadWriteRegistersRequest modbusReadWriteRegistersRequest:
                    expectedReponseLength = 5u + (modbusReadWriteRegistersRequest.ReadQuantity*2u);
                    return ConvertToBytes(modbusReadWriteRegistersRequest);
                default:
                    throw new InvalidOperationException("Request type not implemented.");
            }
        }
        
        #endregion Interface IModbusByteStreamConverter      

        #region Implementation of ModbusByteStreamConverter

        /// <summary>
        /// Adds a timeout to the interface overload; here it is always the fixed 1000, and the
        /// method is virtual so a derived converter can supply another value.
        /// </summary>
        public virtual byte[] ConvertToByteStream(ModbusTransactionRequest modbusTransactionRequest, out uint? expectedReponseLength, out uint timeOut)
        {
            timeOut = 1000;
            return ConvertToByteStream(modbusTransactionRequest, out expectedReponseLength);
        }

        /// <summary>
        /// Expects a complete RTU frame with the slave address at index 0 and the function code at
        /// index 1. A frame with a function code not handled below ends in an exception rather than
        /// a null result, and so does an exception code whose service is not listed in
        /// FunctionCodeToServiceEnum.
        /// </summary>
        public virtual ModbusTransactionResponse ConvertToModbusTransaction(byte[] responseData)
        {
            var responseFunctionCode = responseData[1];
            switch (responseFunctionCode)
            {
                case 0x03: //Read Holding Register
                {
                    // The library response type parses the frame, and its register values are
                    // copied out as an array.
                    var response = (ReadHoldingInputRegistersResponse) _modbusRtuTransport.CreateResponse<ReadHoldingInputRegistersResponse>(responseData);
                    return new ModbusReadHoldingRegistersResponse
                    {
                        RegisterValues = response.Data.ToArray()
                    };
                }
                case 0x04: //Read Input Register
                {
                    var response = (ReadHoldingInputRegistersResponse) _modbusRtuTransport.CreateResponse<ReadHoldingInputRegistersResponse>(responseData);
                    return new ModbusReadInputRegistersResponse
                    {
                        RegisterValues = response.Data.ToArray()
                    };
                }
                // The parsed echo is not used and the returned response carries no data, so only
                // whether CreateResponse throws affects the caller.
                case 0x06: //Write Single Register
                {
                    // ReSharper disable once UnusedVariable
                    var response = (WriteSingleRegisterRequestResponse)_modbusRtuTransport.CreateResponse<WriteSingleRegisterRequestResponse>(responseData);
                    return new ModbusWriteSingleRegisterResponse();
                }
                // As with the single-register write, the frame is parsed but only an empty
                // response is returned.
                case 0x10: //Write Multiple Register
                {
                    // ReSharper disable once UnusedVariable
                    var response = (WriteMultipleRegistersResponse)_modbusRtuTransport.CreateResponse<WriteMultipleRegistersResponse>(responseData);
                    return new ModbusWriteMultipleRegistersResponse();
                }
                // The read/write response carries a byte count and register data just like a plain
                // register read, so it is parsed with the read response type.
                case 0x17: //Read/Write Multiple Register
                {
                    var response = (ReadHoldingInputRegistersResponse) _modbusRtuTransport.CreateResponse<ReadHoldingInputRegistersResponse>(responseData);
                    return new ModbusReadWriteRegistersResponse()
                    {
                        ReadRegisterValues = response.Data.ToArray()
                    }; 
                } 
                case 0x2B: //Encapsulated Interface Transport
                {
                    // For function 0x2B the byte after the function code is the MEI type, which
                    // selects the response layout. MEI types other than 0x0D and 0x0E fall out of
                    // this switch and reach the final throw.
                    var responseSubFunctionCode = responseData[2];
                    switch (responseSubFunctionCode)
                    {
                        // 0x0D is generic MEI transport: the type and the remaining payload are
                        // handed back unchanged.
                        case 0x0D:
                        {
                            var response =
                                (EncapsulatedInterfaceTransportRequestResponse)
                                _modbusRtuTransport.CreateResponse<EncapsulatedInterfaceTransportRequestResponse>(
                                    responseData);
                            return new ModbusEncapsulatedInterfaceTransportResponse
                            {
                                MeiType = response.MeiType,
                                MeiData = response.MeiData
                            };
                        }
                        case 0x0E: //Read Device Idenntification
                        {
                            var response =
                                (ReadDeviceIdentificationResponse)
                                _modbusRtuTransport.CreateResponse<ReadDeviceIdentificationResponse>(responseData);
                            var modbusReadDeviceIdentificationResponse = new ModbusReadDeviceIdentificationResponse
                            {
                                ReadDeviceIdCode = response.ReadDeviceIdCode,
                                ConformityLevel = response.ConformityLevel,
                                MoreFollows = response.MoreFollows,
                                NextObjectId = response.NextObjectId,
                                NumberOfObjects = response.NumberOfObjects
                            };
                            // Each identification object becomes an id/value pair in a freshly
                            // created list.
                            var identificationObjects =
                                response.Objects.Select(
                                    o => new ModbusIdentificationObject(o.ObjectId, o.ObjectValue));
                            modbusReadDeviceIdentificationResponse.ModbusIdentificationObjects =
                                new Fdt.FdtList<ModbusIdentificationObject>();
                            modbusReadDeviceIdentificationResponse.ModbusIdentificationObjects.AddRange(
                                identificationObjects);
                            return modbusReadDeviceIdentificationResponse;
                        }
                    }
                    break;
                }
                default:
                {
                    // Exception frames set the high bit of the function code, so 0x83 answers Read
                    // Holding Registers: masking with 0x7F restores 0x03 for the service enum. A
                    // byte of exactly 0x80 fails this test and ends in the throw below.
                    if (responseFunctionCode > 0x80) // Errorresponse: functioncode + 0x80
                    {
                        var response = (SlaveExceptionResponse)_modbusRtuTransport.CreateResponse<SlaveExceptionResponse>(responseData);
                        return new ModbusExceptionResponse()
                        {
                            ModbusExceptionCode = response.SlaveExceptionCode,
                            ModbusService =
                                FunctionCodeToServiceEnum((byte) (response.FunctionCode & 0x7F))
                        };
                    }
                    break;
                }
            }
            // Reached by unhandled function codes and unhandled MEI types.
            throw new InvalidOperationException("Modbus Function Code is not implemented.");
        }

        /// <summary>
        /// Frames an arbitrary private request payload with the fixed slave address. It is
        /// protected so derived converters can use it; the dispatcher above has no case for it.
        /// </summary>
        protected byte[] ConvertToBytes(ModbusPrivateRequest request)
        {
            var modbusRequest = new PrivateRequest(SlaveAddress,request.PrivateRequest);
            return _modbusRtuTransport.BuildMessageFrame(modbusRequest);
        }

        /// <summary>
        /// Maps a plain, non-exception function code to the service enum. Codes absent from the
        /// table, such as 0x09, throw ArgumentOutOfRangeException, which propagates out of
        /// ConvertToModbusTransaction.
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
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion Implementation of ModbusByteStreamConverter

        #region Functioncode specific converters

        /// <summary>
        ///     Writes a single holding register.
        ///     SlaveAddress is fixed to 1 because DTMs as slaves are not supported at the moment.
        /// </summary>
        private byte[] ConvertToBytes(ModbusWriteSingleRegisterRequest request)
        {
            var modbusRequest = new WriteSingleRegisterRequestResponse(SlaveAddress, request.OutputAddress,
                request.SingleRegister);
            return _modbusRtuTransport.BuildMessageFrame(modbusRequest);
        }

        /// <summary>
        ///     Writes all holding registers in the list starting at spcified address
        /// </summary>
        private byte[] ConvertToBytes(ModbusWriteMultipleRegistersRequest request)
        {
            var modbusRequest = new WriteMultipleRegistersRequest(SlaveAddress, request.OutputAddress,
                new RegisterCollection(request.RegisterValues));
            return _modbusRtuTransport.BuildMessageFrame(modbusRequest);
        }

        /// <summary>
        /// Input and holding register reads share one request class and differ only in the function
        /// code passed in.
        /// </summary>
        private byte[] ConvertToBytes(ModbusReadInputRegistersRequest request)
        {
            var modbusRequest = new ReadHoldingInputRegistersRequest(ModbusRequestFunctionCodes.ReadInputRegisters,
                SlaveAddress,
                request.StartAddress, request.Quantity);
            return _modbusRtuTransport.BuildMessageFrame(modbusRequest);
        }

        /// <summary>
        ///     Reads one or mutliple holding registers
        /// </summary>
        private byte[] ConvertToBytes(ModbusReadHoldingRegistersRequest request)
        {
            var modbusRequest = new ReadHoldingInputRegistersRequest(ModbusRequestFunctionCodes.ReadHoldingRegisters, 
                SlaveAddress,
                request.StartAddress, request.Quantity);
            return _modbusRtuTransport.BuildMessageFrame(modbusRequest);
        }

        /// <summary>
        ///     Read Device Identification
        ///     SlaveAddress is fixed to 1 because DTMs as slaves are not supported at the moment.
        /// </summary>
        private byte[] ConvertToBytes(ModbusReadDeviceIdentificationRequest request)
        {
            var modbusRequest = new ReadDeviceIdentificationRequest(SlaveAddress, request.ReadDeviceIdCode,
                request.ObjectId);
            return _modbusRtuTransport.BuildMessageFrame(modbusRequest);
        }

        /// <summary>
        ///     Encapsulated Interface Transport (Function code 2B, hex)
        ///     MEI Type 0Eh is called Read Device Identification (using read device identification request)
        ///     SlaveAddress is fixed to 1 because DTMs as slaves are not supported at the moment.
        /// </summary>
        private byte[] ConvertToBytes(ModbusEncapsulatedInterfaceTransportRequest request)
        {
            // The message payload is the MEI type byte followed by MeiData.
            var modbusRequest = new EncapsulatedInterfaceTransportRequestResponse(SlaveAddress, request.MeiType,
                request.MeiData);
            return _modbusRtuTransport.BuildMessageFrame(modbusRequest);
        }

        /// <summary>
        /// Builds a 0x17 request that writes WriteRegisterValues at WriteStartAddress and reads
        /// ReadQuantity registers from ReadStartAddress in one transaction.
        /// </summary>
        private byte[] ConvertToBytes(ModbusReadWriteRegistersRequest request)
        {
            var modbusRequest = new ReadWriteMultipleRegistersRequest(SlaveAddress, request.ReadStartAddress,
                request.ReadQuantity, request.WriteStartAddress, new RegisterCollection(request.WriteRegisterValues));
            return _modbusRtuTransport.BuildMessageFrame(modbusRequest);
        }

        #endregion Functioncode specific converters
    }
}
