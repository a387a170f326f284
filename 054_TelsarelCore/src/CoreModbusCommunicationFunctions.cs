/*
 * Keeps a table of Modbus functions, each pairing a function code with a delegate that builds a
 * request and a delegate that turns the matching response into a value. A caller fetches an entry
 * with GetFunction and calls CreateModbusRequest. It later passes the response to
 * GetModbusResponseValue with the format and type it wants back. Write entries encode the value to
 * bytes and then to registers, and read entries decode registers to bytes and then to the
 * requested type. OverrideFunction registers a replacement, which GetFunction returns instead of
 * the built-in entry.
 */
using Cynorix.Communication.Modbus;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Telsarel.Core.Communications;
using Telsarel.Core.Shared;

namespace Telsarel.Core
{
    public static class CoreModbusCommunicationFunctions
    {
        private static readonly List<ModbusCommunicationFunction> _comFunctions = new List<ModbusCommunicationFunction>()
        {
            // === WRITE ===
            new ModbusCommunicationFunction()
            {
                // Code 6 writes one register and ignores count. The value is encoded with the
                // caller's type and format, then reread as a single ushort with DataFormat.Byte.
                // The response delegate only casts, so it yields null for a response of another
                // type.
                FunctionCode = 6,
                Mode = FunctionMode.Write,
                CreateModbusRequest = (address, count, value, format, type) =>
                {
                    ModbusWriteSingleRegisterRequest request = new ModbusWriteSingleRegisterRequest();
                    byte[] someBytes = Utilities.ConvertTypeToByteArray(value, type, format).ToArray();

                    request.OutputAddress = address;
                    request.SingleRegister = (ushort)someBytes.ConvertToType(typeof(ushort), DataFormat.Byte);

                    return request;
                },
                GetModbusResponseValue = (response, format, type) => {
                    return response as ModbusWriteSingleRegisterResponse;
                }
            },
            new ModbusCommunicationFunction()
            {
                FunctionCode = 16,
                Mode = FunctionMode.Write,
                CreateModbusRequest = (address, count, value, format, type) =>
                {
                    ModbusWriteMultipleRegistersRequest request = new ModbusWriteMultipleRegistersRequest
                    {
                        OutputAddress = address
                    };
                    byte[] someBytes = Utilities.ConvertTypeToByteArray(value, type, format).ToArray();

                    // Count is unused here, so the number of registers sent follows from the byte
                    // length of the encoded value.
                    request.RegisterValues = (ushort[])someBytes.ConvertToType(typeof(ushort[]), DataFormat.Byte);

                    return request;
                },
                GetModbusResponseValue = (response, format, type) => {
                    return response as ModbusWriteMultipleRegistersResponse;
                }
            },

            // === READ ===
            new ModbusCommunicationFunction()
            {
                FunctionCode = 4,
                Mode = FunctionMode.Read,
                CreateModbusRequest = (address, count, value, format, type) =>
                {
                    // Read requests carry only the start address and quantity. Value, format and
                    // type matter only when decoding the response.
                    ModbusReadInputRegistersRequest request = new ModbusReadInputRegistersRequest
                    {
                        StartAddress = address,
                        Quantity = count
                    };

                    return request;
                },
                GetModbusResponseValue = (response, format, type) => {
                    ModbusReadInputRegistersResponse modResponse = response as ModbusReadInputRegistersResponse;
                    if (modResponse != null)
                    {
                        // Decoding reverses the write path: registers become bytes with
                        // DataFormat.Byte, and only that byte sequence is interpreted with the
                        // caller's type and format.
                        byte[] someBytes = Utilities.ConvertTypeToByteArray(modResponse.RegisterValues, typeof(ushort[]), DataFormat.Byte).ToArray();
                        return someBytes.ConvertToType(type, format);
                    }

                    // A null response, or one of another type, gives null rather than an
                    // exception.
                    return null;
                }
            },
            new ModbusCommunicationFunction()
            {
                FunctionCode = 3,
                Mode = FunctionMode.Read,
                CreateModbusRequest = (address, count, value, format, type) =>
                {
                    ModbusReadHoldingRegistersRequest request = new ModbusReadHoldingRegistersRequest
                    {
                        StartAddress = address,
                        Quantity = count
                    };

                    return request;
                },
                GetModbusResponseValue = (response, format, type) => {
                    ModbusReadHoldingRegistersResponse modResponse = response as ModbusReadHoldingRegistersResponse;
                    if (modResponse != null)
                    {
                        byte[] someBytes = Utilities.ConvertTypeToByteArray(modResponse.RegisterValues, typeof(ushort[]), DataFormat.Byte).ToArray();
                        return someBytes.ConvertToType(type, format);
                    }

                    return null;
                }
            },
            // === SPECIAL ===
            new ModbusCommunicationFunction()
            {
                FunctionCode = 43,                      // === 43 / 14 (0x0E) ===
                Mode = FunctionMode.Read,
                CreateModbusRequest = (address, count, value, format, type) =>
                {
                    // Code 43 reuses address and count as the read device ID code and the object
                    // ID. In an unchecked context the byte casts keep only the low eight bits, so
                    // an address of 260 becomes code 4.
                    ModbusReadDeviceIdentificationRequest request = new ModbusReadDeviceIdentificationRequest
                    {
                        ReadDeviceIdCode = (byte)address,
                        ObjectId = (byte)count
                    };

                    return request;
                },
                GetModbusResponseValue = (response, format, type) => {
                    // Get the first identification object as string

                    ModbusReadDeviceIdentificationResponse modResponse = response as ModbusReadDeviceIdentificationResponse;
                    if (modResponse != null)
                    {
                       // Only the first identification object is decoded, as ASCII, and format and
                       // type are ignored. First throws InvalidOperationException when the
                       // response holds no objects.
                       return Encoding.ASCII.GetString(modResponse.ModbusIdentificationObjects.First().ObjectValue);
                    }

                    return null;
                }
            }
        };
        /// <summary>
        /// Holds replacements keyed by function code. It starts empty, and GetFunction checks it
        /// before the built-in list.
        /// </summary>
        private static readonly Dictionary<byte, ModbusCommunicationFunction> _overriddenComFunctions = new Dictionary<byte, ModbusCommunicationFunction>();

        /// <summary>
        /// Replaces an internal Modbus communication function and binds it to a new implementation.
        /// </summary>
        public static void OverrideFunction(byte functionCode, ModbusCommunicationFunction customFunction)
        {
            // Only codes already in the built-in list can be overridden, so new codes cannot be
            // added this way. For example, code 5 throws KeyNotFoundException.
            if (!_comFunctions.Any(f => f.FunctionCode == functionCode))
            {
                throw new KeyNotFoundException($"No default function found for code {functionCode} to override.");
            }

            // The indexer replaces any earlier override for the same code. A null customFunction
            // is stored as is, and afterwards GetFunction returns null for that code.
            _overriddenComFunctions[functionCode] = customFunction;
        }

        /// <summary>
        /// Get the function based on given function code. Returns overridden function if exists.
        /// </summary>
        /// <param name="functionCode">The hex function code.</param>
        /// <returns>Function call.</returns>
        public static ModbusCommunicationFunction GetFunction(byte functionCode)
        {
            if (_overriddenComFunctions.TryGetValue(functionCode, out var custom))
            {
                return custom;
            }

            // Without an override, this returns the first built-in entry with the code, or null
            // for an unknown code, so callers must check the result.
            return _comFunctions.FirstOrDefault(f => f.FunctionCode == functionCode);
        }
    }

    public class ModbusCommunicationFunction
    {
        public byte FunctionCode { get; set; }
        public FunctionMode Mode { get; set; }
        /// <summary>
        /// The parameters are, in order, address, count, value, data format and target type. Each
        /// built-in entry uses only the ones its function code needs.
        /// </summary>
        public Func<ushort, ushort, object, DataFormat, Type, ModbusTransactionRequest> CreateModbusRequest { get; set; }
        public Func<ModbusTransactionResponse, DataFormat, Type, object> GetModbusResponseValue { get; set; }
    }
}
