/*
 * Builds Modbus protocol data units from request objects and parses received ones into response
 * objects, with an optional RTU CRC on both sides. GetModbusRequestFrame starts with the function
 * code, appends the fields for the request's type as 16-bit words high byte first through AddWord,
 * then adds the CRC over everything before it. CreateModbusResponse first checks and removes a
 * trailing CRC, then chooses the response type by function code and reads words back through
 * ReadWord and ReadWords. Unknown request types and function codes throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cynorix.Communication.Modbus;
using Telsarel.Core.Shared;

namespace Telsarel.Core.Communications
{
    /// <summary>
    /// Turns Modbus requests into protocol data units (function code and data, registers most
    /// significant byte first) and received data units back into responses. With withCrc the RTU CRC
    /// is appended to a request and checked and stripped from a response.
    /// </summary>
    public class CoreModbusProtocolHelper
    {
        public List<byte> GetModbusRequestFrame(ModbusTransactionRequest request, bool withCrc)
        {
            // The switch below picks the fields by the request's runtime type, not by this code,
            // so a function code that does not match its request type is sent unchanged.
            var frame = new List<byte> { request.FunctionCode };
            switch (request)
            {
                case ModbusReadHoldingRegistersRequest r:
                    AddWord(frame, r.StartAddress);
                    AddWord(frame, r.Quantity);
                    break;
                case ModbusReadInputRegistersRequest r:
                    AddWord(frame, r.StartAddress);
                    AddWord(frame, r.Quantity);
                    break;
                case ModbusWriteSingleRegisterRequest r:
                    AddWord(frame, r.OutputAddress);
                    AddWord(frame, r.SingleRegister);
                    break;
                case ModbusWriteMultipleRegistersRequest r:
                    AddWord(frame, r.OutputAddress);
                    AddWord(frame, (ushort)r.RegisterValues.Length);
                    // The byte count is two bytes per register, so three values give 00 03 and
                    // then 06. Above 127 values the cast wraps, and 128 values give a byte count
                    // of 0.
                    frame.Add((byte)(r.RegisterValues.Length * 2));
                    foreach (var value in r.RegisterValues)
                        AddWord(frame, value);
                    break;
                case ModbusReadDeviceIdentificationRequest r:
                    // 0x0E is the MEI type for Read Device Identification, so this request type
                    // carries no MeiType of its own.
                    frame.Add(0x0E);
                    frame.Add(r.ReadDeviceIdCode);
                    frame.Add(r.ObjectId);
                    break;
                case ModbusReadWriteRegistersRequest r:
                    AddWord(frame, r.ReadStartAddress);
                    AddWord(frame, r.ReadQuantity);
                    AddWord(frame, r.WriteStartAddress);
                    AddWord(frame, (ushort)r.WriteRegisterValues.Length);
                    frame.Add((byte)(r.WriteRegisterValues.Length * 2));
                    foreach (var value in r.WriteRegisterValues)
                        AddWord(frame, value);
                    break;
                case ModbusEncapsulatedInterfaceTransportRequest r:
                    // Other MEI types (e.g. 0x0D, CANopen) carry their data as it is.
                    frame.Add(r.MeiType);
                    frame.AddRange(r.MeiData);
                    break;
                default:
                    throw new NotSupportedException(request.GetType().Name);
            }

            // The CRC is computed over the whole frame built so far, function code included, and
            // appended at the end.
            if (withCrc)
                frame.AddRange(Utilities.ComputeCrc(frame));
            return frame;
        }

        /// <summary>
        /// Builds the response for the function code from the data that follows it (without the
        /// function code); an exception code (function code above 128) gives a ModbusExceptionResponse.
        /// </summary>
        public ModbusTransactionResponse CreateModbusResponse(byte functionCode, byte[] data, bool withCrc)
        {
            if (withCrc)
            {
                // The sender computed the CRC over the function code plus the data, so the
                // function code is put back in front before recomputing, and the last two bytes of
                // data are the received CRC. A data array shorter than two bytes always fails this
                // check.
                var body = new[] { functionCode }.Concat(data.Take(data.Length - 2)).ToArray();
                if (!Utilities.ComputeCrc(body).SequenceEqual(data.Skip(data.Length - 2)))
                    throw new InvalidOperationException("CRC mismatch");
                // From here on data holds no CRC, so every offset below counts from the first byte
                // after the function code.
                data = data.Take(data.Length - 2).ToArray();
            }

            // Exception responses carry the function code plus 0x80, for example 0x83 after a
            // holding register read, followed by one exception code byte. A function code of
            // exactly 128 is not caught here and ends in the default case below.
            if (functionCode > 128)
                return new ModbusExceptionResponse(functionCode, data[0]);

            switch (functionCode)
            {
                case 3:
                    // data[0] is the byte count and the registers follow it. For example, 04 00 0A
                    // 01 F4 gives two registers, 10 and 500.
                    return new ModbusReadHoldingRegistersResponse { RegisterValues = ReadWords(data, 1, data[0] / 2) };
                case 4:
                    return new ModbusReadInputRegistersResponse { RegisterValues = ReadWords(data, 1, data[0] / 2) };
                case 6:
                    // Function 6 echoes the address and the value written, found at offsets 0 and
                    // 2.
                    return new ModbusWriteSingleRegisterResponse { OutputAddress = ReadWord(data, 0), SingleRegister = ReadWord(data, 2) };
                case 16:
                    // Function 16 echoes the start address and the register count, and none of the
                    // written values come back.
                    return new ModbusWriteMultipleRegistersResponse { OutputAddress = ReadWord(data, 0), Quantity = ReadWord(data, 2) };
                case 23:
                    // Function 23 returns only the read part, laid out the same way as function 3.
                    return new ModbusReadWriteRegistersResponse { ReadRegisterValues = ReadWords(data, 1, data[0] / 2) };
                // Any MEI type other than 0x0E is returned raw, with the first byte as MeiType and
                // the rest as MeiData, matching the request side.
                case 43 when data[0] != 0x0E:
                    return new ModbusEncapsulatedInterfaceTransportResponse { MeiType = data[0], MeiData = data.Skip(1).ToArray() };
                case 43:
                    // MEI type, read device id code, conformity, more follows, next object id, object count, objects
                    var response = new ModbusReadDeviceIdentificationResponse();
                    // The objects start after the six header bytes listed above, and data[5] is
                    // the object count.
                    var offset = 6;
                    for (var i = 0; i < data[5]; i++)
                    {
                        // Each object is an id byte, a length byte, then that many value bytes.
                        // For example, 00 03 41 42 43 at offset 6 gives object 0 three bytes, and
                        // the next object starts at 11. A count higher than the objects present
                        // reads past the array and throws IndexOutOfRangeException.
                        var id = data[offset];
                        var length = data[offset + 1];
                        response.ModbusIdentificationObjects.Add(new ModbusIdentificationObject(id, data.Skip(offset + 2).Take(length).ToArray()));
                        offset += 2 + length;
                    }
                    return response;
                default:
                    throw new NotSupportedException("Function code " + functionCode);
            }
        }

        /// <summary>
        /// The high byte goes first, so 0x1234 adds 0x12 and then 0x34.
        /// </summary>
        private static void AddWord(List<byte> frame, ushort value)
        {
            frame.Add((byte)(value >> 8));
            frame.Add((byte)value);
        }

        /// <summary>
        /// The inverse of AddWord: the bytes 0x12 and 0x34 at the offset give 0x1234.
        /// </summary>
        private static ushort ReadWord(byte[] data, int offset) => (ushort)(data[offset] << 8 | data[offset + 1]);

        /// <summary>
        /// Reads count words starting at offset, two bytes apart. The callers pass byte count / 2,
        /// so with an odd byte count the last byte is not read.
        /// </summary>
        private static ushort[] ReadWords(byte[] data, int offset, int count) =>
            Enumerable.Range(0, count).Select(i => ReadWord(data, offset + 2 * i)).ToArray();
    }
}
