/*
 * Reads a complete Modbus response after writing a command, working out from the bytes already
 * received how many more to read. SendCommand writes the command and reads a three-byte frame
 * start. It then either asks ResponseBytesToRead for the rest based on the function code, or
 * parses 0x2B replies with sub-codes 0x0E and 0x0D in stages. Each call stores its interface and
 * timeout in fields that every later read in that call uses. Unsupported function or sub-function
 * codes throw NotImplementedException.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Telsarel.CBX200.Dtm.Communication
{
    public class ModbusHelper : IProtocolHelper
    {
        /// <summary>
        /// Overwritten on each SendCommand call.
        /// </summary>
        private ICommunicationInterface _communicationInterface;
        private uint? _timeout;

        /// <summary>
        /// Bytes read first: slave id, function code and one more byte whose meaning depends on the
        /// function code.
        /// </summary>
        public const int ResponseFrameStartLength = 3;

        /// <summary>
        /// Each address (SlaveID) running the CANOpen Modbus Gateway service has
        /// eight 16-bit address entries within the 32-bit address space: the
        /// integer coded CAN-ID and seven textual Service Data Objects (SDOs) (see Section 2.1.2).
        /// </summary>
        public const int CanOpenAddressHeaderLength = 8;

        /// <summary>
        /// Counts the bytes left after the three-byte frame start. Read codes 0x01 to 0x04 and 0x17
        /// return the third byte plus two, e.g. a byte count of 4 gives 6 more bytes, 9 in all.
        /// Write codes return 5 (8 in all), and codes above 0x80 return 2 (5 in all). Code 0x80
        /// itself and any other code throw.
        /// </summary>
        private uint ResponseBytesToRead(byte[] frameStart)
        {
            var functionCode = frameStart[1];

            switch (functionCode)
            {
                // TCP/RTU => 1) SlaveID 2) Function Code
                // TCP     => 3) APDU Length
                // RTU     => 3) CRC Polynomial

                // RTU + TCP: Read Coil, Read Discrete Input, Read Holding Registers, Read/Write Multiple Registers
                // TCP: Read Input Register
                case 0x01:
                case 0x02:
                case 0x03:
                case 0x04:
                case 0x17: return (uint) (frameStart[2] + 2);

                // RTU + TCP: Write Multiple Coils, Write Multiple Registers
                // Write Single Coil, Write Single Register
                case 0x0F:
                case 0x10:
                case 0x05:
                case 0x06: return 5;

                // Error
                default:
                    if (functionCode > 0x80)
                    {
                        return 2;
                    }
                    throw new NotImplementedException(
                        string.Format(
                            CultureInfo.InvariantCulture,
                            "Function code {0} not supported.",
                            functionCode));
            }
        }

        public byte[] SendCommand(byte[] command, ICommunicationInterface communicationInterface, uint? timeout)
        {
            _communicationInterface = communicationInterface;
            _timeout                = timeout;
            _communicationInterface.Write(command);
            var responseFrameStart = _communicationInterface.Read(ResponseFrameStartLength, _timeout);
            // An empty frame start, with nothing received within the timeout, yields an empty
            // array instead of an exception.
            if (!responseFrameStart.Any())
            {
                return new byte[0];
            }

            byte[] response;
            // Function code 0x2B is parsed by sub-code; every other code goes through
            // ResponseBytesToRead.
            if (responseFrameStart[1] != 0x2B)
            {
                response = responseFrameStart.Concat(_communicationInterface.Read(ResponseBytesToRead(responseFrameStart), _timeout)).ToArray();

                // An error reply whose third byte is 0xFF carries a further length in its last two
                // bytes. Reversing the array before ToInt16 reads them as a big-endian value on a
                // little-endian host, and that value plus three more bytes are read. Example:
                // trailing bytes 0x00 0x05 read 8 more.
                if (responseFrameStart[1] > 128 && responseFrameStart[2] == 0xFF)
                {
                    return response.Concat(
                            _communicationInterface.Read(
                                (uint)(BitConverter.ToInt16(response.Reverse().ToArray(), 0) + 3), _timeout))
                        .ToArray();
                }
            }
            else
            {
                // Sub-code 0x0E: five more bytes complete an eight-byte header whose last byte is
                // the entry count. Each entry is a two-byte header whose second byte gives the
                // content length, and two closing bytes follow. Example: two entries of length 3
                // and 4 give 8 + 5 + 6 + 2 = 21 bytes.
                if (responseFrameStart[2] == 0x0E)
                {
                    // read object dictionary headers
                    response = responseFrameStart.Concat(_communicationInterface.Read(5, _timeout)).ToArray();

                    // read values
                    var countObjectDictionaryEntries = response[7];
                    while (countObjectDictionaryEntries-- > 0)
                    {
                        var header = _communicationInterface.Read(2, _timeout);
                        var content = _communicationInterface.Read(header[1], _timeout);
                        response = response.Concat(header).Concat(content).ToArray();
                    }

                    response = response.Concat(_communicationInterface.Read(2, _timeout)).ToArray();
                } else if(responseFrameStart[2] == 0x0D)
                {
                    // Sub-code 0x0D: two more bytes give five in all, and the fourth byte holds
                    // the access flags.
                    response = responseFrameStart.Concat(_communicationInterface.Read(2, _timeout)).ToArray();

                    // check not supported flags
                    var hasRead    = (response[3] & 0x01) > 0;
                    var hasWrite   = (response[3] & 0x02) > 0;
                    var hasSubRead = (response[3] & 0x04) > 0;
                    var hasSubWrite = (response[3] & 0x20) > 0;
                    var hasNoAccess = (response[3] & 0x40) > 0;
                    var hasExtend   = (response[3] & 0x80) > 0;

                    // One extra byte is read for each set flag among no-access, sub-write,
                    // sub-read and write, on top of the eight fixed bytes.
                    var countOfSubIndexes = (hasNoAccess ? 1 : 0) + (hasSubWrite ? 1 : 0) +
                                            (hasSubRead ? 1 : 0) + (hasWrite ? 1 : 0);

                    if (hasExtend)
                    {
                        throw new NotImplementedException("Extend flag not supported.");
                    }

                    // read data length
                    response = response.Concat(_communicationInterface.Read((uint)(countOfSubIndexes + 8), _timeout)).ToArray();

                    // The sixth byte is used as the data type only when the write flag is set,
                    // else type 0. The data length is zero when the read flag is set, otherwise
                    // the last two bytes as a big-endian count times that type's byte size from
                    // CanOpenConstants. Then the data length plus two more bytes are read.
                    var maxSubIndex = hasWrite ? response[5] : 0;
                    var dataType = (CanOpenConstants.DataTypeEnum) maxSubIndex;

                    var dataLength = hasRead
                        ? 0
                        : BitConverter.ToInt16(response.Reverse().ToArray(), 0) *
                          CanOpenConstants.DataTypeByteSize[dataType];

                    // read entry addressing and unknown length
                    // read two fixed bytes.
                    response = response.Concat(_communicationInterface.Read((uint)(dataLength + 2), _timeout)).ToArray();

                }
                else
                {
                    throw new NotImplementedException(
                        string.Format(
                            CultureInfo.InvariantCulture,
                            "Sub function code {0} not supported.",
                            responseFrameStart[2]));
                }
            }

            return response;
        }
    }
}
