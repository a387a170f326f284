// The plainest working form of the generated half of BusMappings, written for the build because the
// generated original is not in the first commit. It maps the parameters of ParameterModel to holding
// registers: identification and settings laid out in order from 0x8000; the command registers the
// code names keep their addresses (0x803E localization, 0x803F reset, 0x8040 factory defaults,
// 0x8041 station update, 0x804A lock).
namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.Communication
{
    using System;
    using System.Collections.Generic;
    using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;
    using Telsarel.Dtm.Common.BusinessLogic.Communication;

    internal partial class BusMappings
    {
        /// <summary>
        /// Builds one mapping per parameter id, every one a holding register starting at bit 0,
        /// with the width set by the helper used: 16 bits for enums and UInt16, 32 for UInt32, 16
        /// per register for strings. The ids and value types line up with
        /// ParameterModel.CreateParameters, whose only id without a mapping is OrderNumber. From
        /// 0x8000 to 0x803D the entries are packed without gaps; for example, SerialNumber at
        /// 0x8008 takes 8 registers up to 0x800F, and EthernetMACAddress follows at 0x8010.
        /// </summary>
        private static IDictionary<string, ModbusMapping> CreateModbusMappings()
        {
            // Add throws ArgumentException on a repeated id, so each id below may be added only
            // once.
            var mappings = new Dictionary<string, ModbusMapping>();

            AddString(mappings, "HardwareVersion", 0x8000, 4);
            AddString(mappings, "SoftwareVersion", 0x8004, 4);
            AddString(mappings, "SerialNumber", 0x8008, 8);
            AddString(mappings, "EthernetMACAddress", 0x8010, 3);
            AddUInt32(mappings, "DeviceOperationTime", 0x8013);
            AddString(mappings, "DeviceTag", 0x8015, 16);
            AddEnum(mappings, "IPv4AddressAssignmentMode", 0x8025);
            AddString(mappings, "IPv4Address", 0x8026, 2);
            AddString(mappings, "IPv4SubnetMask", 0x8028, 2);
            AddString(mappings, "IPv4DefaultGateway", 0x802A, 2);
            AddUInt16(mappings, "TCPPort", 0x802C);
            AddString(mappings, "ActiveIPv4Address", 0x802D, 2);
            AddString(mappings, "ActiveIPv4SubnetMask", 0x802F, 2);
            AddString(mappings, "ActiveIPv4DefaultGateway", 0x8031, 2);
            AddEnum(mappings, "ModbusProcessValueDataFormat", 0x8033);

            // The array order is the register order: "05GatewayFault" at i = 4 gets its setup at
            // 0x8038 and its status at 0x804F, and the eight together fill 0x8034 to 0x803B and
            // 0x804B to 0x8052.
            var ne107 = new[] { "01NewCCDevice", "02MissingCCDevice", "03InvalidCCDevice", "04DuplicateCCDeviceAddress", "05GatewayFault", "06NoLinkAtRemoteBus", "07SyncInProgress", "08LocalBusCommDisturbed" };
            for (var i = 0; i < ne107.Length; i++)
            {
                AddEnum(mappings, "NE107PrimDiagSetup" + ne107[i], (ushort)(0x8034 + i));
                AddEnum(mappings, "NE107PrimDiagStatus" + ne107[i], (ushort)(0x804B + i));
            }

            // Each 32-bit value takes two registers, 0x803C to 0x803D and 0x8042 to 0x8043; 0x803E
            // to 0x8041, 0x8048 and 0x8049 get no mapping here.
            AddUInt32(mappings, "GatewayConfigHashValue", 0x803C);
            AddUInt32(mappings, "StationConfigHashValue", 0x8042);
            AddEnum(mappings, "NE107DeviceStatusGateway", 0x8044);
            AddEnum(mappings, "NE107StationStatus", 0x8045);
            AddEnum(mappings, "PowerStatusLEDStatus", 0x8046);
            AddEnum(mappings, "StationStatusLEDStatus", 0x8047);
            AddUInt16(mappings, "LockDevice", 0x804A);

            // Module slots 01 to 32: device status at 0x8060, reference list at 0x8100 (42 registers
            // a slot), live list at 0x8700 (10 registers a slot).
            var items = new[] { "VendorId", "ProductCode", "RevisionNumber", "SerialNumber", "ConfigHash" };
            // Slot 0 to 31 gives the postfix "01" to "32", the same ids ParameterModel builds with
            // its loop from 1.
            for (var slot = 0; slot < 32; slot++)
            {
                var postfix = (slot + 1).ToString("D2");
                // One register per slot, 0x8060 to 0x807F.
                AddEnum(mappings, "CCDeviceNE107DeviceStatus" + postfix, (ushort)(0x8060 + slot));
                for (var i = 0; i < items.Length; i++)
                {
                    // A reference-list block holds five UInt32 values at offsets 0 to 9 and the id
                    // strings at 10 to 41, which makes 42 registers; a live-list block holds only
                    // the five values, so 10. For slot 2 ("03"), RevisionNumber (i = 2) lands at
                    // 0x8100 + 84 + 4 = 0x8158 and at 0x8700 + 20 + 4 = 0x8718; the last slot ends
                    // at 0x863F and 0x883F, which fit the ushort cast.
                    AddUInt32(mappings, "ReferenceList" + items[i] + postfix, (ushort)(0x8100 + slot * 42 + i * 2));
                    AddUInt32(mappings, "LiveList" + items[i] + postfix, (ushort)(0x8700 + slot * 10 + i * 2));
                }

                for (var s = 0; s < 4; s++)
                {
                    // Four 8-register strings at offsets 10, 18, 26 and 34, so
                    // ReferenceListIdString2Device03 sits at 0x8100 + 84 + 10 + 8 = 0x8166.
                    AddString(mappings, "ReferenceListIdString" + (s + 1) + "Device" + postfix, (ushort)(0x8100 + slot * 42 + 10 + s * 8), 8);
                }
            }

            // 518 entries: 38 outside the slots plus 15 for each of the 32 slots.
            return mappings;
        }

        /// <summary>
        /// The length is given in registers and stored in bits, so DeviceTag with 16 registers gets
        /// 256 bits.
        /// </summary>
        private static void AddString(IDictionary<string, ModbusMapping> mappings, string parameterId, ushort address, uint registers)
        {
            mappings.Add(parameterId, new ModbusMapping<string>
            {
                ParameterId = parameterId,
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = address,
                StartBitPosition = 0,
                NumberOfBits = registers * 16,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToString,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromString,
            });
        }

        /// <summary>
        /// Enum values travel as int in a single register.
        /// </summary>
        private static void AddEnum(IDictionary<string, ModbusMapping> mappings, string parameterId, ushort address)
        {
            mappings.Add(parameterId, new ModbusMapping<int>
            {
                ParameterId = parameterId,
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = address,
                StartBitPosition = 0,
                NumberOfBits = 16,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToEnum,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromEnum,
            });
        }

        /// <summary>
        /// One register, carried as uint (for example, TCPPort).
        /// </summary>
        private static void AddUInt16(IDictionary<string, ModbusMapping> mappings, string parameterId, ushort address)
        {
            mappings.Add(parameterId, new ModbusMapping<uint>
            {
                ParameterId = parameterId,
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = address,
                StartBitPosition = 0,
                NumberOfBits = 16,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt16,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUInt16,
            });
        }

        /// <summary>
        /// Two consecutive registers starting at the address.
        /// </summary>
        private static void AddUInt32(IDictionary<string, ModbusMapping> mappings, string parameterId, ushort address)
        {
            mappings.Add(parameterId, new ModbusMapping<uint>
            {
                ParameterId = parameterId,
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = address,
                StartBitPosition = 0,
                NumberOfBits = 32,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt32,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUInt32,
            });
        }

        /// <summary>
        /// Converts a MAC address "00:1A:2B:3C:4D:5E" to three registers, the first byte in the high
        /// byte of the first register (the reverse of ConvertRegistersToMacAddress).
        /// </summary>
        private static ushort[] ConvertMacAddressToRegisters(string value, int bitPosition, int bitLength)
        {
            var bytes = Array.ConvertAll(value.Split(':', '-'), part => Convert.ToByte(part, 16));
            if (bytes.Length != 6)
            {
                throw new ArgumentException("A MAC address must have a length of 48 bit.", nameof(value));
            }

            var data = new ushort[3];
            Buffer.BlockCopy(bytes, 0, data, 0, 6);
            return data.SwitchBytesInRegisters();
        }
    }
}
