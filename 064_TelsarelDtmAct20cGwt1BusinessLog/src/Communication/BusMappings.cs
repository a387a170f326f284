namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.Communication
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Telsarel.Dtm.Common.BusinessLogic.Communication;
    using Telsarel.Dtm.Common.BusinessLogic.CanOpen.BusMapping;
    using System.Net;
    using System.Net.NetworkInformation;
    using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;

    /// <summary>
    /// Bus mappings for device
    /// </summary>
    internal partial class BusMappings : IBusMappings
    {
        /// <summary>
        /// Built once per instance, so changes made in ModifyBusMappings stay local to this object.
        /// </summary>
        private readonly IDictionary<string, ModbusMapping> _modbusMappings = CreateModbusMappings();

        /// <summary>
        /// Creates a new instance of the class
        /// </summary>
        public BusMappings()
        {
            // The field initializer has already filled _modbusMappings before this body runs, so
            // the overrides below replace the default converters.
            ModifyBusMappings();
        }

        /// <summary>
        /// Gets the modbus mappings
        /// </summary>
        public IDictionary<string, ModbusMapping> ModbusMappings
        {
            get { return _modbusMappings; }
        }

        /// <summary>
        /// Gets the CANopen mappings
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed. Requires different design.")]
        public IDictionary<string, CanOpenMapping> CanOpenMappings
        {
            // No CANopen mappings exist for this device, so callers must handle null here.
            get { return null; }
        }

        /// <summary>
        /// The Modbus write-mask registers hold no valid information
        /// </summary>
        public bool ModbusWriteMaskRegisterIsSupported
        {
            // False tells callers not to rely on the write-mask registers.
            get { return false; }
        }

        /// <summary>
        /// Converts the value of an IP address from a Modbus register to a string.
        /// </summary>
        /// <param name="rawData">The raw data from the stack.</param>
        /// <param name="bitPosition">The bit position within the raw data.</param>
        /// <param name="bitLength">The length in bits.</param>
        /// <returns>The converted value.</returns>
        private static string ConvertRegistersToIpAddress(ushort[] rawData, int bitPosition, int bitLength)
        {
            // Switch to big endian.
            ushort[] dataSwitchedBytes = rawData.SwitchBytesInRegisters();

            // The byte order of an IP address is big endian.
            // So we can safely to a block copy to an byte array and use it with the IPAddress class.
            byte[] data = new byte[4];
            // Only the first two registers are read. After the swap, each register's high byte
            // comes first in memory, so registers 0xC0A8, 0x0001 give bytes C0 A8 00 01, which is
            // 192.168.0.1.
            Buffer.BlockCopy(dataSwitchedBytes, 0, data, 0, 4);
            return new IPAddress(data).ToString();
        }      

        /// <summary>
        /// Converts the value of an IP address string to a raw Modbus register value.
        /// </summary>
        /// <param name="value">The value of the IP address</param>
        /// <param name="bitPosition">The bit position within the raw data.</param>
        /// <param name="bitLength">The length in bits.</param>
        /// <returns>The raw Modbus register value.</returns>
        private static ushort[] ConvertIpAddressToRegisters(string value, int bitPosition, int bitLength)
        {
            // IPAddress.Parse throws FormatException on text that is not an address.
            byte[] ipAddressBytes = IPAddress.Parse(value).GetAddressBytes();

            // Two 16-bit registers hold the four octets.
            ushort[] data = new ushort[2];
            Buffer.BlockCopy(ipAddressBytes, 0, data, 0, 4);
            // Swap back so the first octet becomes the high byte of the first register, matching
            // the read path.
            return data.SwitchBytesInRegisters();
        }

        /// <summary>
        /// Converts the value of a MAC address from a Modbus register to a string.
        /// </summary>
        /// <param name="rawData">The raw data from the stack.</param>
        /// <param name="bitPosition">The bit position within the raw data.</param>
        /// <param name="bitLength">The length in bits.</param>
        /// <returns>The converted value.</returns>
        private static string ConvertRegistersToMacAddress(ushort[] rawData, int bitPosition, int bitLength)
        {
            // Exactly three registers make up the six bytes; any other count is rejected before
            // copying.
            if (rawData.Length != 3)
            {
                throw new ArgumentException("A MAC address must have a length of 48 bit.", "rawData");
            }

            // Switch to big endian.
            ushort[] dataSwitchedBytes = rawData.SwitchBytesInRegisters();

            // The byte order of a MAC address is 'big endian'.
            // So, we can safely to a block copy to an byte array and use it with the PhysicalAddress class.
            byte[] data = new byte[6];
            Buffer.BlockCopy(dataSwitchedBytes, 0, data, 0, 6);

            // PhysicalAddress.ToString yields twelve hex digits without separators, e.g.
            // "001A2B3C4D5E".
            string hexAddress = new PhysicalAddress(data).ToString();

            // "001A2B3C4D5E" becomes "00:1A:2B:3C:4D:5E".
            return string.Join(":", SplitInChunks(hexAddress, 2));
        }

        /// <summary>
        /// Splits the string in chunks of a certain size
        /// </summary>
        /// <param name="value">The string</param>
        /// <param name="chunkSize">The chunk size</param>
        /// <returns>A string array with the chunks</returns>
        private static IEnumerable<string> SplitInChunks(string value, int chunkSize)
        {
            int i = 0;

            while (i < value.Length)
            {
                // The length must be a multiple of chunkSize, otherwise Substring throws on the
                // last chunk.
                yield return value.Substring(i, chunkSize);
                i += chunkSize;
            }            
        }

        /// <summary>
        /// Modifies the bus mappings after creation
        /// </summary>
        private void ModifyBusMappings()
        {
            // The MAC address processing must be overwritten.
            ModbusMapping<string> modbusMapping = (ModbusMapping<string>)_modbusMappings["EthernetMACAddress"];
            // The dictionary indexer throws if the key is absent, and the cast throws if the
            // mapping is not ModbusMapping<string>.
            modbusMapping.ConvertFromTargetType = ConvertMacAddressToRegisters;
            modbusMapping.ConvertToTargetType = ConvertRegistersToMacAddress;

            // The IP processing must be overwritten.
            ModbusMapping<string>[] ipMappings =
            {
                (ModbusMapping<string>)_modbusMappings["IPv4Address"],
                (ModbusMapping<string>)_modbusMappings["IPv4DefaultGateway"],
                (ModbusMapping<string>)_modbusMappings["IPv4SubnetMask"],
                (ModbusMapping<string>)_modbusMappings["ActiveIPv4Address"],
                (ModbusMapping<string>)_modbusMappings["ActiveIPv4DefaultGateway"],
                (ModbusMapping<string>)_modbusMappings["ActiveIPv4SubnetMask"]
            };

            // Configured and active address, gateway and mask all share the same two-register
            // layout, so they get the same converters.
            foreach (ModbusMapping<string> mapping in ipMappings)
            {
                mapping.ConvertFromTargetType = ConvertIpAddressToRegisters;
                mapping.ConvertToTargetType = ConvertRegistersToIpAddress;
            }

            // The ASCII string conversion of the "DeviceTag" is UTF-8.
            modbusMapping = (ModbusMapping<string>)_modbusMappings["DeviceTag"];
            // UTF-8 lets the tag hold characters beyond ASCII, so its byte count can exceed its
            // character count.
            modbusMapping.ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUtf8;
            modbusMapping.ConvertToTargetType = ModbusConversionFunctions.ConvertToUtf8;

            // The ASCII string conversion of the "Reference List ID1 Device x"  is UTF-8.
            for (int number = 2; number <= 32; number++)
            {
                // D2 pads the number to two digits, giving keys "ReferenceListIdString1Device02"
                // through "ReferenceListIdString1Device32".
                modbusMapping = (ModbusMapping<string>)_modbusMappings[string.Format("ReferenceListIdString1Device{0:D2}", number)];
                modbusMapping.ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUtf8;
                modbusMapping.ConvertToTargetType = ModbusConversionFunctions.ConvertToUtf8;
            }
        }
    }
}
