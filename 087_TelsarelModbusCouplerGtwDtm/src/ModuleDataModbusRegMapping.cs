/*
 * Holds a table that maps string keys to Modbus access details: data group, CLR type, register
 * address, quantity, read and write function codes, and byte and bit positioning.
 */
using System;
using System.Collections.Generic;

using Telsarel.ModbusCouplerGtw.Dtm.DataAccess;
namespace Telsarel.ModbusCouplerGtw.Dtm
{
    public class ModuleDataModbusRegMapping
    {
        /// <summary>
        /// Every tuple element except DataGroup and DataType is nullable, so a key may leave out
        /// any of them.
        /// </summary>
        public Dictionary<string, (ModbusCouplerGtwConstant.CouplerModuleDataTypes DataGroup, Type DataType, ushort? Address, byte? Quantity, byte? Function, byte? WriteFunction, byte? HighByte, byte? Start, byte? Position)> ModuleDataModbusRegMappingDetails;
        public ModuleDataModbusRegMapping()
        {
            // The dictionary starts empty and uses the default ordinal string comparer, so keys
            // are case-sensitive.
            ModuleDataModbusRegMappingDetails = new Dictionary<string, (ModbusCouplerGtwConstant.CouplerModuleDataTypes DataGroup, Type DataType, ushort? Address, byte? Quantity, byte? Function, byte? WriteFunction, byte? HighByte, byte? Start, byte? Position)>();
        }
    }
}
