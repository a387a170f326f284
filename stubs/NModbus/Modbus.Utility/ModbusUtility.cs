// Stand-in for Modbus.Utility.ModbusUtility (NModbus): the Modbus RTU CRC (only what the parts call).
using System;

namespace Modbus.Utility
{
    public static class ModbusUtility
    {
        /// <summary>CRC-16/Modbus (polynomial 0xA001, start 0xFFFF), low byte first.</summary>
        public static byte[] CalculateCrc(byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            ushort crc = 0xFFFF;
            foreach (var b in data)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                {
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                }
            }

            return BitConverter.GetBytes(crc);
        }
    }
}
