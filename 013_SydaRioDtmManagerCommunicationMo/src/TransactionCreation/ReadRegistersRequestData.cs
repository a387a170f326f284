using System;
using System.Linq;
using System.Globalization;

using Cynorix.Communication.Modbus;
using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;

namespace SydaRio.DtmManager.Communication.Modbus.TransactionCreation
{
    sealed class ReadRegistersRequestData : ReadRequestData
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

            ModbusParameterMappingBase mapping = ContainedMappings[ContainedMappings.Count - 1];

            // Offset of the last register touched by the last mapping. For example, bit position
            // 12 with length 8 covers bits 12 to 19, so (12 + 8 - 1) / 16 = 1 extra register.
            ushort lastAddressOffset = (ushort)((mapping.BitPosition + mapping.BitLength - 1) / 16);

            return (ushort)(mapping.Address + lastAddressOffset);
        }

        /// <summary>
        /// Check if the request data plus this mapping will exceed Maximum quantity on memory unit.
        /// </summary>
        /// <param name="mapping">Will be added into this request data.</param>
        /// <returns>true if it is, otherwise false.</returns>
        protected override bool ExceedMaximumMemoryUnits(ModbusParameterMappingBase mapping)
        {
            int addressUsed = GetEndAddress() - GetStartAddress() + 1;
            
            // Registers the new mapping occupies, rounded up. For example, position 12 and length
            // 8 is 20 bits, so 2 registers.
            int currentMapAddressUsed = (mapping.BitPosition + mapping.BitLength) / 16;
            if((mapping.BitPosition + mapping.BitLength) % 16 != 0)
            {
                currentMapAddressUsed++;
            }

            // When the new mapping starts in the current end register, that register is already
            // counted, so one fewer is added.
            if(mapping.Address == GetEndAddress())
            {
                addressUsed = addressUsed + currentMapAddressUsed - 1;
            }
            else
            {
                addressUsed += currentMapAddressUsed;
            }

            // Compares the total register span, including the new mapping, with the configured
            // read limit.
            return addressUsed > BusMappingConfig.ReadRegistersMaximumQuantity; 
        }
    }
}
