// Stand-in for Fdt.Modbus.ModbusTCPInfo, the FDT 2 Modbus annex's description of the Modbus TCP protocol (only what the parts call).
using System;

namespace Fdt.Modbus
{
    public static class ModbusTCPInfo
    {
        /// <summary>The Modbus TCP protocol id (the value the parts' constants use).</summary>
        public static readonly Guid ProtocolId = new Guid("59629a41-285f-11db-a98b-0800200c9a66");
        public const string ProtocolName = "Modbus TCP";
    }
}
