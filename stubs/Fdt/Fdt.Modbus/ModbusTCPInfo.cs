// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;

namespace Fdt.Modbus
{

    /// <summary>The Modbus TCP protocol as the FDT standard names it.</summary>
    public static class ModbusTCPInfo
    {
        public const string ProtocolName = "Modbus TCP";

        public static Guid ProtocolId { get; } = new Guid("A2AB0C84-EC2C-4D76-B5C6-2BD5B1A2C6B0");
    }
}
