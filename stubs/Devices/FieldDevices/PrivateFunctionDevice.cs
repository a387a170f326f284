// Device stand-in: a Modbus RTU device with the private function 70 (FC70) of the signal conditioners:
// each FC70 request (sub-function and data) is recorded and acknowledged with the status 5 (done);
// the standard functions go to its register device. Answers RTU frames (unit address, PDU, CRC),
// as a CbxModbusAdapter hands them on.
using System.Collections.Generic;
using System.Linq;

namespace FieldDevices
{
    public class PrivateFunctionDevice
    {
        public const byte FunctionCode = 70;
        public const byte Done = 5;

        public PrivateFunctionDevice(ModbusRegisterDevice registers)
        {
            Registers = registers;
        }

        public ModbusRegisterDevice Registers { get; }

        /// <summary>The FC70 requests received (sub-function first, then its data), in order.</summary>
        public List<byte[]> PrivateRequests { get; } = new List<byte[]>();

        public byte[] Answer(byte[] frame)
        {
            if (frame.Length < 4 || frame[0] != Registers.UnitAddress)
                return null;
            var body = frame.Take(frame.Length - 2).ToArray();
            if (!CbxModbusAdapter.Crc(body).SequenceEqual(frame.Skip(frame.Length - 2)))
                return null;

            byte[] pdu;
            if (body[1] == FunctionCode)
            {
                var request = body.Skip(2).ToArray();
                lock (PrivateRequests)
                    PrivateRequests.Add(request);
                pdu = Acknowledge(request);
            }
            else
            {
                pdu = Registers.Process(body.Skip(1).ToArray());
            }

            var answer = new List<byte> { Registers.UnitAddress };
            answer.AddRange(pdu);
            answer.AddRange(CbxModbusAdapter.Crc(answer));
            return answer.ToArray();
        }

        /// <summary>
        /// Output control (0x11) is answered with the sub-function alone, user calibration mode (0x00)
        /// with the status, an input or output calibration (0x03, 0x04) with its range echoed before
        /// the status, every other sub-function with the status and a zero byte.
        /// </summary>
        private static byte[] Acknowledge(byte[] request)
        {
            var subFunction = request[0];
            switch (subFunction)
            {
                case 0x11:
                    return new[] { FunctionCode, subFunction };
                case 0x00:
                    return new[] { FunctionCode, subFunction, Done };
                case 0x03:
                case 0x04:
                    return new[] { FunctionCode, subFunction, request.Length > 1 ? request[1] : (byte)0, Done };
                default:
                    return new[] { FunctionCode, subFunction, Done, (byte)0 };
            }
        }
    }
}
