/*
 * Builds, for each instance, a dictionary from parameter ID to a Modbus mapping. Each mapping
 * names the register table (holding or input), the register index, the bit offset and width, and
 * the converters between raw 16-bit register words and a typed value. The entries are created in a
 * field initializer, and the constructor then replaces the converters of the Version, MaxPotValue
 * and UnitType entries with the private helpers at the end of the class, so the table is complete
 * only once construction finishes. The result is exposed through IBusMappings, together with no
 * CANopen mappings and a flag that rules out masked register writes. Several entries share one
 * register word and differ only in bit offset and width.
 */
using System;
using System.Collections.Generic;
using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen.BusMapping;
using Telsarel.Dtm.Common.BusinessLogic.Communication;

namespace Telsarel.Dtm.TorteVo.BusinessLogic.Communication
{
    /// <summary>
    /// The only state is the mapping dictionary. The ModbusMappings property hands out that same
    /// dictionary object, so any edit a caller makes to it is seen by every later reader of this
    /// instance.
    /// </summary>
    internal class BusMappings : IBusMappings
    {
        /// <summary>
        /// Holding-register entries, read with ModbusFunction.HoldingRegister, carry converters in both
        /// directions so they can be read and written. Input-register entries near the end only
        /// have ConvertToTargetType and are read-only status values. StartAddress is a register
        /// index, and each register is 16 bits wide. Dictionary.Add throws on a duplicate key, so
        /// every ParameterId must be unique.
        /// </summary>
        private static IDictionary<string, ModbusMapping> CreateModbusMappings()
        {
            // Uses the default string comparer, so lookups by parameter ID are ordinal and
            // case-sensitive: "sensortype" would not find the SensorType entry.
            Dictionary<string, ModbusMapping> modbusMappings = new Dictionary<string, ModbusMapping>();

            // Holding register 0 packs three fields: SensorType in bits 0 to 7, ThreeWireSensing
            // in bit 8 and BurnoutAction in bits 12 to 14. Bits 9 to 11 and 15 belong to no entry
            // here. In every entry the key given to Add equals ParameterId, so lookups by either
            // value agree.
            modbusMappings.Add("SensorType", new ModbusMapping<int>()
            {
                ParameterId = "SensorType",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 0,
                StartBitPosition = 0,
                NumberOfBits = 8,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToEnum,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromEnum
            });

            modbusMappings.Add("ThreeWireSensing", new ModbusMapping<bool>()
            {
                ParameterId = "ThreeWireSensing",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 0,
                StartBitPosition = 8,
                NumberOfBits = 1,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToBoolean,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromBoolean,
            });

            // BurnoutAction spans bits 12, 13 and 14, so it can only hold the enum values 0 to 7.
            modbusMappings.Add("BurnoutAction", new ModbusMapping<int>()
            {
                ParameterId = "BurnoutAction",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 0,
                StartBitPosition = 12,
                NumberOfBits = 3,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToEnum,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromEnum
            });

            // Register 1 holds the alarm 1 settings in its low byte: OutputType in bit 0, Type in
            // bits 1 to 3 and ResetType in bit 4. It holds the alarm 2 settings in its high byte
            // at the same positions plus 8. The entries are added out of bit order, which is
            // harmless because the dictionary is read by key.
            modbusMappings.Add("Alarm1ResetType", new ModbusMapping<int>()
            {
                ParameterId = "Alarm1ResetType",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 1,
                StartBitPosition = 4,
                NumberOfBits = 1,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToEnum,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromEnum
            });

            // Three bits wide, so Alarm1Type ranges 0 to 7; it sits directly above
            // Alarm1OutputType at bit 0 and below Alarm1ResetType at bit 4.
            modbusMappings.Add("Alarm1Type", new ModbusMapping<int>()
            {
                ParameterId = "Alarm1Type",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 1,
                StartBitPosition = 1,
                NumberOfBits = 3,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToEnum,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromEnum
            });

            // A one-bit enum field, so only the values 0 and 1 fit.
            modbusMappings.Add("Alarm1OutputType", new ModbusMapping<int>()
            {
                ParameterId = "Alarm1OutputType",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 1,
                StartBitPosition = 0,
                NumberOfBits = 1,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToEnum,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromEnum
            });

            // Bit 12 is Alarm1ResetType's bit 4 plus 8, the same offset used by every alarm 2
            // field in this register.
            modbusMappings.Add("Alarm2ResetType", new ModbusMapping<int>()
            {
                ParameterId = "Alarm2ResetType",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 1,
                StartBitPosition = 12,
                NumberOfBits = 1,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToEnum,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromEnum
            });

            // Bits 9 to 11 mirror Alarm1Type's bits 1 to 3, so it also ranges 0 to 7.
            modbusMappings.Add("Alarm2Type", new ModbusMapping<int>()
            {
                ParameterId = "Alarm2Type",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 1,
                StartBitPosition = 9,
                NumberOfBits = 3,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToEnum,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromEnum
            });

            // Bit 8 mirrors Alarm1OutputType at bit 0.
            modbusMappings.Add("Alarm2OutputType", new ModbusMapping<int>()
            {
                ParameterId = "Alarm2OutputType",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 1,
                StartBitPosition = 8,
                NumberOfBits = 1,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToEnum,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromEnum
            });

            // Takes the whole of register 2 (16 bits from bit 0), so writing it touches no other
            // field, and the enum converter works on the full word.
            modbusMappings.Add("SincFilterADC", new ModbusMapping<int>()
            {
                ParameterId = "SincFilterADC",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 2,
                StartBitPosition = 0,
                NumberOfBits = 16,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToEnum,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromEnum
            });

            // Register 3 is read through the Int16 converter into an int-typed mapping, and it is
            // also a whole-register field.
            modbusMappings.Add("DecimationADC", new ModbusMapping<int>()
            {
                ParameterId = "DecimationADC",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 3,
                StartBitPosition = 0,
                NumberOfBits = 16,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToInt16,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromInt16
            });

            // Register 4 carries only this flag, at bit 0; its other 15 bits have no entry.
            modbusMappings.Add("IpBufferADC", new ModbusMapping<bool>()
            {
                ParameterId = "IpBufferADC",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 4,
                StartBitPosition = 0,
                NumberOfBits = 1,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToBoolean,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromBoolean
            });

            // Register 5 holds two independent flags, ReloadFromEEPROM at bit 0 and Inhibit at bit
            // 8. Both are writable, so writing one must carry the other's bit as last read.
            modbusMappings.Add("Inhibit", new ModbusMapping<bool>()
            {
                ParameterId = "Inhibit",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 5,
                StartBitPosition = 8,
                NumberOfBits = 1,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToBoolean,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromBoolean
            });

            modbusMappings.Add("ReloadFromEEPROM", new ModbusMapping<bool>()
            {
                ParameterId = "ReloadFromEEPROM",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 5,
                StartBitPosition = 0,
                NumberOfBits = 1,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToBoolean,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromBoolean
            });

            // A 32-bit value spans two consecutive registers, here 6 and 7, which is why the next
            // raw value starts at 8. The four raw alarm values fill registers 6 to 13 without
            // overlap.
            modbusMappings.Add("Alarm1TripRaw", new ModbusMapping<UInt32>()
            {
                ParameterId = "Alarm1TripRaw",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 6,
                StartBitPosition = 0,
                NumberOfBits = 32,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt32,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUInt32
            });

            // Registers 8 and 9, directly after Alarm1TripRaw.
            modbusMappings.Add("Alarm1ResetRaw", new ModbusMapping<UInt32>()
            {
                ParameterId = "Alarm1ResetRaw",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 8,
                StartBitPosition = 0,
                NumberOfBits = 32,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt32,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUInt32
            });

            // Alarm 2 repeats the pair layout: trip value in registers 10 and 11, reset value in
            // 12 and 13.
            modbusMappings.Add("Alarm2TripRaw", new ModbusMapping<UInt32>()
            {
                ParameterId = "Alarm2TripRaw",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 10,
                StartBitPosition = 0,
                NumberOfBits = 32,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt32,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUInt32
            });

            modbusMappings.Add("Alarm2ResetRaw", new ModbusMapping<UInt32>()
            {
                ParameterId = "Alarm2ResetRaw",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 12,
                StartBitPosition = 0,
                NumberOfBits = 32,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt32,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUInt32
            });

            // Register 14 splits into two bytes: Alarm1TripDelay in bits 8 to 15 and
            // Alarm1ResetDelay in bits 0 to 7. Each is typed as byte, so each delay ranges 0 to
            // 255.
            modbusMappings.Add("Alarm1TripDelay", new ModbusMapping<byte>()
            {
                ParameterId = "Alarm1TripDelay",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 14,
                StartBitPosition = 8,
                NumberOfBits = 8,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt8,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUInt8

            });

            modbusMappings.Add("Alarm1ResetDelay", new ModbusMapping<byte>()
            {
                ParameterId = "Alarm1ResetDelay",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 14,
                StartBitPosition = 0,
                NumberOfBits = 8,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt8,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUInt8
            });

            // Register 15 repeats register 14's byte layout for alarm 2: the trip delay in the
            // high byte and the reset delay in the low byte.
            modbusMappings.Add("Alarm2TripDelay", new ModbusMapping<byte>()
            {
                ParameterId = "Alarm2TripDelay",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 15,
                StartBitPosition = 8,
                NumberOfBits = 8,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt8,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUInt8
            });

            modbusMappings.Add("Alarm2ResetDelay", new ModbusMapping<byte>()
            {
                ParameterId = "Alarm2ResetDelay",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 15,
                StartBitPosition = 0,
                NumberOfBits = 8,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt8,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUInt8
            });

            // The float converters set here are replaced in ModifyMappings by ScaleDownBy100 and
            // ScaleUpBy100. The value is then kept in this single register as an unsigned integer
            // count of hundredths, so a raw 1234 reads as 12.34.
            modbusMappings.Add("MaxPotValue", new ModbusMapping<float>()
            {
                ParameterId = "MaxPotValue",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 16,
                StartBitPosition = 0,
                NumberOfBits = 16,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToFloat,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromFloat
            });

            // Eight factory calibration words of 32 bits each start at register 17, each taking
            // two registers. They occupy 17 to 34, the last one (FactoryCalData150mV) at 33 and
            // 34.
            modbusMappings.Add("FactoryCalData300V", new ModbusMapping<UInt32>()
            {
                ParameterId = "FactoryCalData300V",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 17,
                StartBitPosition = 0,
                NumberOfBits = 32,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt32,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUInt32
            });

            modbusMappings.Add("FactoryCalData5A", new ModbusMapping<UInt32>()
            {
                ParameterId = "FactoryCalData5A",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 19,
                StartBitPosition = 0,
                NumberOfBits = 32,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt32,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUInt32
            });

            modbusMappings.Add("FactoryCalData25mA", new ModbusMapping<UInt32>()
            {
                ParameterId = "FactoryCalData25mA",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 21,
                StartBitPosition = 0,
                NumberOfBits = 32,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt32,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUInt32
            });

            modbusMappings.Add("FactoryCalData12kOhm", new ModbusMapping<UInt32>()
            {
                ParameterId = "FactoryCalData12kOhm",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 23,
                StartBitPosition = 0,
                NumberOfBits = 32,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt32,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUInt32
            });

            modbusMappings.Add("FactoryCalData1k5Ohm", new ModbusMapping<UInt32>()
            {
                ParameterId = "FactoryCalData1k5Ohm",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 25,
                StartBitPosition = 0,
                NumberOfBits = 32,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt32,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUInt32
            });

            modbusMappings.Add("FactoryCalData750Ohm", new ModbusMapping<UInt32>()
            {
                ParameterId = "FactoryCalData750Ohm",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 27,
                StartBitPosition = 0,
                NumberOfBits = 32,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt32,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUInt32
            });

            modbusMappings.Add("FactoryCalData30V", new ModbusMapping<UInt32>()
            {
                ParameterId = "FactoryCalData30V",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 29,
                StartBitPosition = 0,
                NumberOfBits = 32,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt32,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUInt32
            });

            modbusMappings.Add("FactoryCalData600mV", new ModbusMapping<UInt32>()
            {
                ParameterId = "FactoryCalData600mV",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 31,
                StartBitPosition = 0,
                NumberOfBits = 32,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt32,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUInt32
            });

            modbusMappings.Add("FactoryCalData150mV", new ModbusMapping<UInt32>()
            {
                ParameterId = "FactoryCalData150mV",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 33,
                StartBitPosition = 0,
                NumberOfBits = 32,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt32,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUInt32
            });

            // The second calibration set follows the factory order at registers 48 to 65. Each
            // address is the matching factory address plus 31: 17 becomes 48 and 33 becomes 64.
            modbusMappings.Add("CalData300V", new ModbusMapping<UInt32>()
            {
                ParameterId = "CalData300V",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 48,
                StartBitPosition = 0,
                NumberOfBits = 32,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt32,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUInt32
            });

            modbusMappings.Add("CalData5A", new ModbusMapping<UInt32>()
            {
                ParameterId = "CalData5A",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 50,
                StartBitPosition = 0,
                NumberOfBits = 32,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt32,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUInt32
            });

            modbusMappings.Add("CalData25mA", new ModbusMapping<UInt32>()
            {
                ParameterId = "CalData25mA",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 52,
                StartBitPosition = 0,
                NumberOfBits = 32,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt32,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUInt32
            });

            modbusMappings.Add("CalData12kOhm", new ModbusMapping<UInt32>()
            {
                ParameterId = "CalData12kOhm",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 54,
                StartBitPosition = 0,
                NumberOfBits = 32,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt32,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUInt32
            });

            modbusMappings.Add("CalData1k5Ohm", new ModbusMapping<UInt32>()
            {
                ParameterId = "CalData1k5Ohm",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 56,
                StartBitPosition = 0,
                NumberOfBits = 32,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt32,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUInt32

            });

            modbusMappings.Add("CalData750Ohm", new ModbusMapping<UInt32>()
            {
                ParameterId = "CalData750Ohm",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 58,
                StartBitPosition = 0,
                NumberOfBits = 32,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt32,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUInt32
            });

            modbusMappings.Add("CalData30V", new ModbusMapping<UInt32>()
            {
                ParameterId = "CalData30V",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 60,
                StartBitPosition = 0,
                NumberOfBits = 32,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt32,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUInt32
            });

            modbusMappings.Add("CalData600mV", new ModbusMapping<UInt32>()
            {
                ParameterId = "CalData600mV",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 62,
                StartBitPosition = 0,
                NumberOfBits = 32,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt32,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUInt32
            });

            modbusMappings.Add("CalData150mV", new ModbusMapping<UInt32>()
            {
                ParameterId = "CalData150mV",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 64,
                StartBitPosition = 0,
                NumberOfBits = 32,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt32,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromUInt32
            });

            // Strings are sized in bits: 256 bits is 16 registers, so IdTag covers 66 to 81 and
            // UserReference starts right after it at 82.
            modbusMappings.Add("IdTag", new ModbusMapping<string>()
            {
                ParameterId = "IdTag",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 66,
                StartBitPosition = 0,
                NumberOfBits = 256,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToString,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromString
            });

            // Also 256 bits, so UserReference covers registers 82 to 97.
            modbusMappings.Add("UserReference", new ModbusMapping<string>()
            {
                ParameterId = "UserReference",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 82,
                StartBitPosition = 0,
                NumberOfBits = 256,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToString,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromString
            });

            // 192 bits is 12 registers, 99 to 110. Its read converter is replaced in
            // ModifyMappings, so reads are reduced to a generic device type name while writes
            // still go through ConvertFromString.
            modbusMappings.Add("UnitType", new ModbusMapping<string>()
            {
                ParameterId = "UnitType",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 99,
                StartBitPosition = 0,
                NumberOfBits = 192,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToString,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromString
            });

            // 96 bits is 6 registers, 111 to 116, so Version follows at 117.
            modbusMappings.Add("SerialNumber", new ModbusMapping<string>()
            {
                ParameterId = "SerialNumber",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 111,
                StartBitPosition = 0,
                NumberOfBits = 96,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToString,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromString
            });

            // 32 bits is two registers, 117 and 118. Reads are replaced by ConvertVersionToString,
            // which formats the decoded text as major.minor.
            modbusMappings.Add("Version", new ModbusMapping<string>()
            {
                ParameterId = "Version",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 117,
                StartBitPosition = 0,
                NumberOfBits = 32,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToString,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromString
            });

            // Two registers, 119 and 120, read and written as a plain string with no replacement
            // converter.
            modbusMappings.Add("HardwareRevision", new ModbusMapping<string>()
            {
                ParameterId = "HardwareRevision",
                ModbusFunction = ModbusFunction.HoldingRegister,
                StartAddress = 119,
                StartBitPosition = 0,
                NumberOfBits = 32,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToString,
                ConvertFromTargetType = ModbusConversionFunctions.ConvertFromString
            });

            // Input registers form a Modbus table separate from the holding registers, so address
            // 0 here is not the SensorType register. Alarm1Tripped is bit 9, which lies inside the
            // Alarm1Status byte (bits 8 to 15) as that byte's bit 1.
            modbusMappings.Add("Alarm1Tripped", new ModbusMapping<bool>()
            {
                ParameterId = "Alarm1Tripped",
                ModbusFunction = ModbusFunction.InputRegister,
                StartAddress = 0,
                StartBitPosition = 9,
                NumberOfBits = 1,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToBoolean
            });

            // Bit 1 is likewise bit 1 of the Alarm2Status byte in bits 0 to 7, so both tripped
            // flags sit at the same offset within their status bytes.
            modbusMappings.Add("Alarm2Tripped", new ModbusMapping<bool>()
            {
                ParameterId = "Alarm2Tripped",
                ModbusFunction = ModbusFunction.InputRegister,
                StartAddress = 0,
                StartBitPosition = 1,
                NumberOfBits = 1,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToBoolean
            });

            // Input register 1 is read through the Int16 converter into an int-typed mapping.
            modbusMappings.Add("CJCTemperature", new ModbusMapping<int>()
            {
                ParameterId = "CJCTemperature",
                ModbusFunction = ModbusFunction.InputRegister,
                StartAddress = 1,
                StartBitPosition = 0,
                NumberOfBits = 16,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToInt16
            });

            // 32 bits at input register 2 covers registers 2 and 3. It is declared with the uint
            // alias, the same type as the UInt32 entries above.
            modbusMappings.Add("RawInputValue", new ModbusMapping<uint>()
            {
                ParameterId = "RawInputValue",
                ModbusFunction = ModbusFunction.InputRegister,
                StartAddress = 2,
                StartBitPosition = 0,
                NumberOfBits = 32,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt32
            });

            // Alarm1Status and Alarm2Status read the two bytes of input register 0 whole,
            // overlapping the single-bit tripped entries, so one raw word gives both views.
            modbusMappings.Add("Alarm1Status", new ModbusMapping<byte>()
            {
                ParameterId = "Alarm1Status",
                ModbusFunction = ModbusFunction.InputRegister,
                StartAddress = 0,
                StartBitPosition = 8,
                NumberOfBits = 8,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt8
            });

            modbusMappings.Add("Alarm2Status", new ModbusMapping<byte>()
            {
                ParameterId = "Alarm2Status",
                ModbusFunction = ModbusFunction.InputRegister,
                StartAddress = 0,
                StartBitPosition = 0,
                NumberOfBits = 8,
                ConvertToTargetType = ModbusConversionFunctions.ConvertToUInt8
            });

            // Every converter is set at this point; only the three entries changed by
            // ModifyMappings end up different from what is built here.
            return modbusMappings;
        }

        /// <summary>
        /// A field initializer runs before the constructor body, so this dictionary already exists
        /// when ModifyMappings indexes it. Because it is built anew per instance, the converter
        /// swaps affect only this instance's mapping objects.
        /// </summary>
        private readonly IDictionary<string, ModbusMapping> _modbusMappings = CreateModbusMappings();

        public BusMappings()
        {
            // Must run before the mappings are used. Without it, Version would read as the raw
            // decoded string, UnitType would keep its full text and MaxPotValue would go through
            // ConvertToFloat.
            ModifyMappings();

        }
        /// <summary>
        /// Returns the same dictionary object on every call; no copy is made.
        /// </summary>
        public IDictionary<string, ModbusMapping> ModbusMappings => _modbusMappings;

        /// <summary>
        /// Returns null rather than an empty dictionary, so a caller that enumerates it without a
        /// null check gets a NullReferenceException.
        /// </summary>
        public IDictionary<string, CanOpenMapping> CanOpenMappings => null;

        /// <summary>
        /// As its sibling ACT20P devices behind the CBX, the device takes no mask write, so fields
        /// sharing a register are written by read-modify-write.
        /// </summary>
        public bool ModbusWriteMaskRegisterIsSupported => false;
        #region Private methods
        /// <summary>
        /// Takes the first two decoded characters as major and the next two as minor, and strips
        /// leading zeros only from major: "0102" gives "1.02" and "0010" gives "0.10". The decoded
        /// string needs at least four characters, since Substring throws
        /// ArgumentOutOfRangeException on a shorter one; characters after the fourth are ignored.
        /// </summary>
        private static String ConvertVersionToString(ushort[] rawdata, int bitposition, int bitlength)
        {
            string stringValue = ModbusConversionFunctions.ConvertToString(rawdata, bitposition, bitlength);
            string versionMajor = stringValue.Substring(0, 2).TrimStart('0');
            string versionMinor = stringValue.Substring(2, 2);
            // TrimStart leaves major empty when both of its characters are '0', as in "0010",
            // which is why it falls back to "0".
            versionMajor = string.IsNullOrEmpty(versionMajor) ? "0" : versionMajor;
            versionMinor = string.IsNullOrEmpty(versionMinor) ? "0" : versionMinor;
            return string.Format("{0}.{1}", versionMajor, versionMinor);
        }

        private static ushort[] ScaleUpBy100(float value, int bitposition, int bitlength)
        {
            // The float is multiplied by 100 and rounded to the nearest whole number before the
            // cast to ushort: 12.346 becomes 1235, and 0.29 stores 29. Values outside 0 to 655.35
            // do not fit in the 16-bit register.
            return ModbusConversionFunctions.ConvertFromUInt16((ushort)Math.Round(value * 100f), bitposition, bitlength);
        }

        /// <summary>
        /// Reads the field as an unsigned 16-bit integer and divides by 100 as a float, the reverse
        /// of ScaleUpBy100. So 1235 becomes 12.35 and the largest raw value, 65535, becomes 655.35,
        /// possibly with a small binary rounding error.
        /// </summary>
        private static float ScaleDownBy100(ushort[] rawdata, int bitposition, int bitlength)
        {
            return ModbusConversionFunctions.ConvertToUInt16(rawdata, bitposition, bitlength) / 100f;
        }

        /// <summary>
        /// Decodes the register text. If it contains one of the two model names anywhere, only that
        /// name is returned and any characters around it are dropped; otherwise the decoded text is
        /// returned unchanged. The DC name is tested first, so text containing both names returns
        /// the DC one.
        /// </summary>
        private static string ConvertToGenericDeviceTypeName(ushort[] rawdata, int bitposition, int bitlength)
        {
            string stringValue = ModbusConversionFunctions.ConvertToString(rawdata, bitposition, bitlength);            
            try
            {
                // string.Contains with a string argument is an ordinal, case-sensitive test, so a
                // lower-case spelling of the name does not match and passes through unchanged.
                if(stringValue.Contains("ACT20P-UI-2RCO-DC"))
                {
                    return "ACT20P-UI-2RCO-DC";
                }
                if(stringValue.Contains("ACT20P-UI-2RCO-AC"))
                {
                    return "ACT20P-UI-2RCO-AC";
                }
                return stringValue;
            }
            catch (System.Exception ex)
            {
               //No real Error, if no Generic Type Name is found to convert it will just return the Current Device Type Name
            }
            // Reached only when the try block throws, and returns the same decoded text the try
            // block returns when no name matches.
            return stringValue;
        }
        /// <summary>
        /// In Order to convert the values special conversion functions are needed
        /// </summary>
        private void ModifyMappings()
        {
            // Each cast must name the generic type the entry was created with: string for Version
            // and UnitType, float for MaxPotValue. A mismatch throws InvalidCastException and a
            // missing key throws KeyNotFoundException, both from the constructor. The mapping
            // objects are changed in place, so nothing is stored back into the dictionary.
            var versionMapping = (ModbusMapping<string>)_modbusMappings["Version"];
            // Only the read converter is replaced; the write converter set in CreateModbusMappings
            // stays ConvertFromString.
            versionMapping.ConvertToTargetType = ConvertVersionToString;
            var maxPotValueMapping = (ModbusMapping<float>)_modbusMappings["MaxPotValue"];
            // Both directions are replaced together so that reads and writes use the same scale: a
            // value read as 12.35 is written back as 1235.
            maxPotValueMapping.ConvertToTargetType = ScaleDownBy100;
            maxPotValueMapping.ConvertFromTargetType = ScaleUpBy100;
            var unitTypeMapping = (ModbusMapping<string>)_modbusMappings["UnitType"];
            // As with Version, only the read converter changes; writes to UnitType still use
            // ConvertFromString.
            unitTypeMapping.ConvertToTargetType = ConvertToGenericDeviceTypeName;
        }
        #endregion
    }
}
