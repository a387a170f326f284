using System;
using System.Linq;
using System.Globalization;

using Cynorix.Communication.Modbus;
using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;

namespace SydaRio.DtmManager.Communication.Modbus.TransactionCreation
{
    /// <summary>
    /// One coil or discrete input per address, so the last mapping's address is the group end.
    /// </summary>
    sealed class ReadIOsRequestData : ReadRequestData
    {
        /// <summary>
        /// Get end address.
        /// </summary>
        /// <returns>End address of the request data.</returns>
        protected override ushort GetEndAddress()
        {
            if(ContainedMappings.Count <= 0)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "mappings is empty."));
            }

            return ContainedMappings[ContainedMappings.Count - 1].Address;
        }

        /// <summary>
        /// Check if the request data plus this mapping will exceed Maximum quantity on memory unit.
        /// </summary>
        /// <param name="mapping">Will be added into this request data.</param>
        /// <returns>true if it is, otherwise false.</returns>
        protected override bool ExceedMaximumMemoryUnits(ModbusParameterMappingBase mapping)
        {
            // The first +1 turns the span into a count and the second +1 counts the new mapping.
            // For example, start 0, end 9 and a maximum of 10 gives 11 > 10, so the group splits.
            return GetEndAddress() - GetStartAddress() + 1 + 1 > BusMappingConfig.ReadIOsMaximumQuantity; 
        }
    }
}
