/*
 * Helpers that split a float into two Modbus registers and join it back, for the monitor tests'
 * register maps.
 */
using System;
using System.Collections.Generic;

namespace Telsarel.MonitorDtms.Tests
{
    /// <summary>A float in two Modbus registers, most significant word and byte first.</summary>
    public static class Registers
    {
        public static void SetFloat(Dictionary<ushort, ushort> registers, ushort address, float value)
        {
            // The float's bits are taken through BitConverter in both directions, so the result
            // does not depend on machine byte order. For example, 120f has bits 0x42F00000, which
            // gives 0x42F0 at address and 0x0000 at address + 1.
            var bits = BitConverter.ToUInt32(BitConverter.GetBytes(value), 0);
            registers[address] = (ushort)(bits >> 16);
            registers[(ushort)(address + 1)] = (ushort)bits;
        }

        public static float GetFloat(Dictionary<ushort, ushort> registers, ushort address)
        {
            // The reverse of SetFloat: the high word comes from address and the low word from
            // address + 1.
            var bits = (uint)registers[address] << 16 | registers[(ushort)(address + 1)];
            return BitConverter.ToSingle(BitConverter.GetBytes(bits), 0);
        }
    }
}
