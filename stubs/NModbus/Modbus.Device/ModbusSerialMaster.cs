// Stand-in for Modbus.Device.ModbusSerialMaster (NModbus): a Modbus RTU master on an open serial port. Each call
// writes one RTU frame (slave address, PDU, CRC low byte first) and reads the slave's answer; an exception answer,
// a wrong CRC or slave address throws an IOException, silence the port's TimeoutException.
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using Modbus.Message;
using Modbus.Utility;

namespace Modbus.Device
{
    /// <summary>
    /// Unlike NModbus, whose master retries a failed or timed-out request (three retries by
    /// default) and throws a SlaveException for an exception answer, this stub sends each request
    /// once and reports an exception answer as an IOException.
    /// </summary>
    public class ModbusSerialMaster : IModbusSerialMaster
    {
        private readonly SerialPort _serialPort;

        private ModbusSerialMaster(SerialPort serialPort)
        {
            _serialPort = serialPort ?? throw new ArgumentNullException(nameof(serialPort));
        }

        public static ModbusSerialMaster CreateRtu(SerialPort serialPort) => new ModbusSerialMaster(serialPort);

        /// <summary>
        /// This stub does not check the quantity; NModbus throws an ArgumentException when
        /// numberOfPoints is outside 1 to 125, before anything is sent.
        /// </summary>
        public ushort[] ReadHoldingRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints) =>
            ReadRegisters(slaveAddress, ModbusRequestFunctionCodes.ReadHoldingRegisters, startAddress, numberOfPoints);

        public ushort[] ReadInputRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints) =>
            ReadRegisters(slaveAddress, ModbusRequestFunctionCodes.ReadInputRegisters, startAddress, numberOfPoints);

        public void WriteSingleRegister(byte slaveAddress, ushort registerAddress, ushort value) =>
            Transact(slaveAddress, new byte[] { (byte)ModbusFunctionCodes.WriteSingleRegister, Hi(registerAddress), Lo(registerAddress), Hi(value), Lo(value) });

        public void WriteMultipleRegisters(byte slaveAddress, ushort startAddress, ushort[] data)
        {
            var pdu = new byte[] { (byte)ModbusFunctionCodes.WriteMultipleRegisters, Hi(startAddress), Lo(startAddress), 0, (byte)data.Length, (byte)(data.Length * 2) }
                .Concat(data.SelectMany(v => new[] { Hi(v), Lo(v) })).ToArray();
            Transact(slaveAddress, pdu);
        }

        private ushort[] ReadRegisters(byte slaveAddress, byte function, ushort startAddress, ushort numberOfPoints)
        {
            var answer = Transact(slaveAddress, new byte[] { function, Hi(startAddress), Lo(startAddress), Hi(numberOfPoints), Lo(numberOfPoints) });
            return Enumerable.Range(0, answer[1] / 2).Select(i => (ushort)(answer[2 + 2 * i] << 8 | answer[3 + 2 * i])).ToArray();
        }

        /// <summary>Sends the PDU to the slave and returns the answer's PDU.</summary>
        private byte[] Transact(byte slaveAddress, byte[] pdu)
        {
            var frame = new[] { slaveAddress }.Concat(pdu).ToArray();
            frame = frame.Concat(ModbusUtility.CalculateCrc(frame)).ToArray();
            _serialPort.DiscardInBuffer();
            _serialPort.Write(frame, 0, frame.Length);

            var answer = ReadExactly(2).ToList();
            var more = (answer[1] & 0x80) != 0 ? 1 : answer[1] == ModbusRequestFunctionCodes.ReadHoldingRegisters || answer[1] == ModbusRequestFunctionCodes.ReadInputRegisters ? -1 : 4;
            if (more < 0)
            {
                more = ReadExactly(1)[0];
                answer.Add((byte)more);
            }
            answer.AddRange(ReadExactly(more));
            var crc = ReadExactly(2);
            if (!ModbusUtility.CalculateCrc(answer.ToArray()).SequenceEqual(crc))
                throw new IOException("Checksum check failed.");
            if (answer[0] != slaveAddress)
                throw new IOException("Response slave address does not match request.");
            if ((answer[1] & 0x80) != 0)
                throw new IOException("Function code " + (answer[1] & 0x7F) + ", exception code " + answer[2] + ".");
            return answer.Skip(1).ToArray();
        }

        private byte[] ReadExactly(int count)
        {
            var buffer = new byte[count];
            var read = 0;
            while (read < count)
                read += _serialPort.Read(buffer, read, count - read);
            return buffer;
        }

        private static byte Hi(ushort value) => (byte)(value >> 8);

        private static byte Lo(ushort value) => (byte)value;
    }
}
