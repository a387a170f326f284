// Device stand-in: a Modbus device with holding and input registers and identification objects; it
// answers protocol data units (function code and data, most significant byte first).
using System;
using System.Collections.Generic;
using System.Linq;

namespace FieldDevices
{
    /// <summary>
    /// Unlike a real Modbus device, this stub's Process never checks the length of a PDU or the
    /// register count it carries.
    /// </summary>
    public class ModbusRegisterDevice
    {
        public ModbusRegisterDevice(byte unitAddress)
        {
            UnitAddress = unitAddress;
        }

        public byte UnitAddress { get; }

        public Dictionary<ushort, ushort> HoldingRegisters { get; } = new Dictionary<ushort, ushort>();

        public Dictionary<ushort, ushort> InputRegisters { get; } = new Dictionary<ushort, ushort>();

        /// <summary>Device identification objects (function 43 / MEI 14) by object id.</summary>
        public Dictionary<byte, string> IdentificationObjects { get; } = new Dictionary<byte, string>();

        /// <summary>The PDUs received, in order.</summary>
        public List<byte[]> Received { get; } = new List<byte[]>();

        /// <summary>CANopen nodes reached by MEI type 0x0D (a gateway), or null.</summary>
        public CanOpenNodes CanOpen { get; set; }

        /// <summary>
        /// Command registers: a write to one runs its command with the value written (after the write is
        /// stored), and the register reads 0 once the command has run.
        /// </summary>
        public Dictionary<ushort, Action<ushort>> Commands { get; } = new Dictionary<ushort, Action<ushort>>();

        private void Write(ushort address, ushort value)
        {
            HoldingRegisters[address] = value;
            if (Commands.TryGetValue(address, out var command))
            {
                command(value);
                HoldingRegisters[address] = 0;
            }
        }

        public byte[] Process(byte[] pdu)
        {
            lock (this)
            {
                Received.Add(pdu);
                var function = pdu[0];
                switch (function)
                {
                    case 3:
                    case 4:
                        {
                            var registers = function == 3 ? HoldingRegisters : InputRegisters;
                            var start = Word(pdu, 1);
                            var count = Word(pdu, 3);
                            var response = new List<byte> { function, (byte)(count * 2) };
                            for (var i = 0; i < count; i++)
                            {
                                // A register that was never set reads as 0 in this stub, whereas
                                // the Modbus specification answers an address the device lacks
                                // with exception 02 (illegal data address).
                                registers.TryGetValue((ushort)(start + i), out var value);
                                response.Add((byte)(value >> 8));
                                response.Add((byte)value);
                            }
                            return response.ToArray();
                        }
                    case 6:
                        Write(Word(pdu, 1), Word(pdu, 3));
                        return pdu.Take(5).ToArray();
                    case 16:
                        {
                            var start = Word(pdu, 1);
                            var count = Word(pdu, 3);
                            // The byte count at offset 5 is not read or checked against the
                            // register count, as the Modbus specification requires; the values are
                            // taken from offset 6 onward.
                            for (var i = 0; i < count; i++)
                                Write((ushort)(start + i), Word(pdu, 6 + 2 * i));
                            return pdu.Take(5).ToArray();
                        }
                    case 23:
                        {
                            // Read/write multiple registers: the write is done before the read.
                            var writeStart = Word(pdu, 5);
                            // The write byte count at offset 9 is ignored, and the values are read
                            // from offset 10 onward.
                            for (var i = 0; i < Word(pdu, 7); i++)
                                Write((ushort)(writeStart + i), Word(pdu, 10 + 2 * i));
                            var readStart = Word(pdu, 1);
                            var readCount = Word(pdu, 3);
                            var response = new List<byte> { 23, (byte)(readCount * 2) };
                            for (var i = 0; i < readCount; i++)
                            {
                                HoldingRegisters.TryGetValue((ushort)(readStart + i), out var value);
                                response.Add((byte)(value >> 8));
                                response.Add((byte)value);
                            }
                            return response.ToArray();
                        }
                    case 43 when pdu[1] == 0x0E:
                        {
                            // The read device ID code in pdu[2] is only echoed back, so one reply
                            // returns every object from the requested id upward. The Modbus
                            // specification limits access code 4 to the single object asked for.
                            var objects = IdentificationObjects.Where(o => o.Key >= pdu[3]).ToList();
                            var response = new List<byte> { 43, 0x0E, pdu[2], 0x01, 0x00, 0x00, (byte)objects.Count };
                            foreach (var o in objects)
                            {
                                response.Add(o.Key);
                                response.Add((byte)o.Value.Length);
                                response.AddRange(o.Value.Select(c => (byte)c));
                            }
                            return response.ToArray();
                        }
                    case 43 when pdu[1] == 0x0D && CanOpen != null:
                        {
                            var answer = CanOpen.Process(pdu.Skip(2).ToArray());
                            return answer == null ? new byte[] { 43 | 0x80, 0x0B } : new byte[] { 43, 0x0D }.Concat(answer).ToArray();
                        }
                    default:
                        return new byte[] { (byte)(function | 0x80), 0x01 };
                }
            }
        }

        private static ushort Word(byte[] data, int offset) => (ushort)(data[offset] << 8 | data[offset + 1]);
    }
}
