using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;
using SydaRio.DtmManager.Communication.Modbus.Utils;

namespace SydaRio.DtmManager.Communication.Modbus.TransactionCreation
{
    /// <summary>
    /// Request data for writing holding registers.
    /// </summary>
    internal sealed class WriteRegistersRequestData : ModbusTransactionRequestData
    {
        #region Public methods.

        /// <summary>
        /// Gets the type of request.
        /// </summary>
        /// <returns>The type of requuest.</returns>
        public RequestType GetRequestType()
        {
            // Every path below reads the first or last mapping, so an empty request is rejected up
            // front instead of failing with an index error.
            if (ContainedMappings.Count <= 0)
            {
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "Mapping is empty."));
            }
            var startAddress = GetStartAddress();
            var endAddress = GetEndAddress();
            // All mappings end in one register, so a single-register write or a masked write is
            // enough; a wider span needs a multi-register write.
            if (startAddress == endAddress)
            {
                // Without mask-write support the whole register is written, which also overwrites
                // bits that no contained mapping covers.
                if (BusMappingConfig.MaskWriteNotSupport)
                {
                    return RequestType.WriteSingleRegisterRequest;
                }
                else
                {
                    var firstMapping = ContainedMappings[0];
                    var occupiedBitLength = ContainedMappings.Sum(mapping => mapping.BitLength);
                    // Example: mappings at bit 0 with length 8 and at bit 8 with length 8 sum to
                    // 16 and start at 0, so the register is rewritten whole. Bits 4 to 11 alone
                    // give 8, so a mask write keeps the other bits.
                    if ((firstMapping.BitPosition == 0) && (occupiedBitLength == ModbusMappingConstants.BitCountOfOneRegister))
                    {
                        return RequestType.WriteSingleRegisterRequest;
                    }
                    else
                    {
                        return RequestType.MaskWriteRegisterRequest;
                    }
                }
            }
            else
            {
                return RequestType.WriteMultipleRegistersRequest;
            }
        }

        /// <summary>
        /// Gets the corresponding register values.
        /// </summary>
        /// <param name="parameterAccess">The parameter access.</param>
        /// <returns>The register values.</returns>
        public ushort[] GetValue(SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess.IParameterAccess parameterAccess)
        {
            if (ContainedMappings.Count <= 0)
            {
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "Mapping is empty."));
            }
            var startAddress = GetStartAddress();
            // Example: start 10, end 12 gives 3 registers, so the buffer holds 6 bytes.
            var dataLength = GetEndAddress() - startAddress + 1;
            byte[] valueOfContainedMappings = new byte[2 * dataLength];
            foreach (var mapping in ContainedMappings)
            {
                var hrMapping = mapping as HoldingRegisterParameterMappingBase;
                if (hrMapping == null)
                {
                    throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "The type of mapping is not Holding Register parameter mapping."));
                }
                var value = hrMapping.GetValue(parameterAccess);
                // The relative address of mapping to startAddress.
                var offsetAddress = mapping.Address - startAddress;
                // Registers touched by the mapping, rounded up. Example: bit position 4 with
                // length 8 ends at bit 12, giving 1 register; bit position 0 with length 32 gives
                // 2.
                var fullyOccupiedRegisterCount = (mapping.BitPosition + mapping.BitLength) / ModbusMappingConstants.BitCountOfOneRegister;
                if (((mapping.BitPosition + mapping.BitLength) % ModbusMappingConstants.BitCountOfOneRegister) > 0)
                {
                    fullyOccupiedRegisterCount++;
                }
                // The bit offset of current mapping value in the whole memory block.
                var offset = offsetAddress * ModbusMappingConstants.BitCountOfOneRegister;
                // Register values are placed from the high bit down, so the offset is counted from
                // the top of the mapping's span. Example: bit position 4 with length 8 in one
                // register gives 16 - 12 = 4 bits from the top.
                offset += fullyOccupiedRegisterCount * ModbusMappingConstants.BitCountOfOneRegister - (mapping.BitPosition + mapping.BitLength);
                // The bit offset of current mapping value in the memory of current mapping.
                var sourceStartBit = fullyOccupiedRegisterCount * ModbusMappingConstants.BitCountOfOneRegister - (mapping.BitPosition + mapping.BitLength);
                // The source offset is the same top-down distance inside the mapping's own value,
                // so that only its bit field is copied into the block.
                BitOperations.InsertByteData(DataTypeConverter.ConvertUshortArrayToByteArray(value), valueOfContainedMappings, sourceStartBit, offset, mapping.BitLength);
            }
            return DataTypeConverter.ConvertByteArrayToUshortArray(valueOfContainedMappings);
        }

        /// <summary>
        /// A bit in the AND mask is 0 where a contained mapping lies and 1 elsewhere, so a mask
        /// write only changes the mapped bits. Only the bit position of each mapping is checked,
        /// not its address, which holds because a mask request covers one register.
        /// </summary>
        public ushort GetAndMaskData()
        {
            if (GetRequestType() != RequestType.MaskWriteRegisterRequest)
            {
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "It is wrong that request type is not mask request type."));
            }
            ushort andMask = 0;
            for (int index = 0; index < 16; index++)
            {
                // Example: a single mapping at bit 4 with length 8 gives the mask 0xF00F.
                var valueOfBit = IsMappingPosition(index) ? 0 : 1;
                andMask |= (ushort)(valueOfBit << index);
            }
            return andMask;
        }

        /// <summary>
        /// Gets request data to write holding register.
        /// </summary>
        /// <returns>The request data.</returns>
        public override IEnumerable<ModbusTransactionRequestData> GetRequestData()
        {
            if (ContainedMappings.Count <= 0)
            {
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "Mapping is empty."));
            }
            var requestType = GetRequestType();
            if (requestType == RequestType.MaskWriteRegisterRequest)
            {
                // A mask write covers one register, so the contained mappings are sent as one
                // request without splitting.
                return base.GetRequestData();
            }
            if (requestType == RequestType.WriteSingleRegisterRequest)
            {
                return GetWriteSingleRegisterRequestData();
            }
            else
            {
                return GetWriteMultipleRegistersRequestData();
            }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Gets the end address of request.
        /// </summary>
        /// <returns>The end address.</returns>
        protected override ushort GetEndAddress()
        {
            if (ContainedMappings.Count <= 0)
            {
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "mappings is empty."));
            }
            var lastMapping = ContainedMappings[ContainedMappings.Count - 1];
            // The last mapping may span several registers. Example: address 20, bit position 0,
            // length 32 gives end address 21.
            var incrementAddress = ((lastMapping.BitPosition + lastMapping.BitLength - 1) / 16);
            return (ushort)(lastMapping.Address + incrementAddress);
        }

        /// <summary>
        /// Judges whether the containedMappings plus specific mapping is able to be marshalled in one transaction request package.
        /// </summary>
        /// <param name="mapping">The parameter mapping.</param>
        /// <returns>True if the maximum register quantity is exceeded, false otherwise.</returns>
        protected override bool ExceedMaximumMemoryUnits(ModbusParameterMappingBase mapping)
        {
            // This is the span of the current request before the new mapping is added; it relies
            // on the new mapping sorting after the current end.
            int registerCount = GetEndAddress() - GetStartAddress() + 1;
            int incrementAddress = (mapping.BitPosition + mapping.BitLength) / 16;
            if (((mapping.BitPosition + mapping.BitLength) % 16) != 0)
            {
                incrementAddress++;
            }
            // A mapping that starts in the current last register shares it, so one register is not
            // counted twice.
            if (mapping.Address == GetEndAddress())
            {
                registerCount = registerCount + incrementAddress - 1;
            }
            else
            {
                registerCount += incrementAddress;
            }
            return registerCount > BusMappingConfig.WriteRegistersMaximumQuantity;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Judges whether the register at specific address can not be fully occupied by existing mappings.
        /// </summary>
        /// <param name="address">The specific address.</param>
        /// <returns>True if not fully occupied, false otherwise.</returns>
        private bool IsRegisterNotFullyOccupied(int address)
        {
            if (GetParameterMappings(address).Count <= 0)
            {
                // An address with no mappings counts as not split, so it never forces a new
                // request by itself.
                return false;
            }
            else
            {
                // Only the sum of bit lengths is checked, so 16 bits in one register counts as
                // fully covered. Example: 8 + 8 gives false, 8 + 4 gives true.
                return GetOccupiedBitCount(address) % 16 != 0;
            }
        }

        /// <summary>
        /// Gets the parameter mappings at specific address.
        /// </summary>
        /// <param name="address">The specific address.</param>
        /// <returns>The parameter mappings.</returns>
        private IList<ModbusParameterMappingBase> GetParameterMappings(int address)
        {
            return ContainedMappings.Where(mapping => mapping.Address == address).ToList();
        }

        /// <summary>
        /// Gets occupied bit count at specific address.
        /// </summary>
        /// <param name="address">The specific address.</param>
        /// <returns>The occupied bit count.</returns>
        private int GetOccupiedBitCount(int address)
        {
            return ContainedMappings.Where(mapping => mapping.Address == address).Sum(mapping => mapping.BitLength);
        }

        /// <summary>
        /// Judges whether the specifing position equals to the position of parameter mapping
        /// </summary>
        /// <param name="position">The specifing position.</param>
        /// <returns>True if the position belongs to a mapping, false otherwise.</returns>
        private bool IsMappingPosition(int position)
        {
            if (ContainedMappings.Count <= 0)
            {
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "Mapping is empty."));
            }
            // Addresses are ignored, so this only gives a correct answer when all mappings lie in
            // one register.
            return ContainedMappings.Any(mapping => ((position >= mapping.BitPosition) && (position < (mapping.BitPosition + mapping.BitLength))));
        }

        /// <summary>
        /// Gets request data to write single register.
        /// </summary>
        /// <returns>The request data.</returns>
        private IEnumerable<ModbusTransactionRequestData> GetWriteSingleRegisterRequestData()
        {
            // A whole-register write also overwrites bits of mappings not in this request. Every
            // other holding register mapping at the same addresses is added, so their current
            // values are written back as well.
            var addedMappings = new List<ModbusParameterMappingBase>();
            foreach (var mapping in ContainedMappings)
            {
                foreach (var holdingRegisterMapping in BusMappingConfig.GetHoldingRegisterMappings())
                {
                    if (holdingRegisterMapping.Address == mapping.Address && !ContainedMappings.Contains(holdingRegisterMapping) && !addedMappings.Contains(holdingRegisterMapping))
                    {
                        addedMappings.Add(holdingRegisterMapping);
                    }
                }
            }
            foreach (var mapping in addedMappings)
            {
                // This changes the mapping list of this request itself, so later calls on it see
                // the added mappings too.
                ContainedMappings.Add(mapping);
            }
            return base.GetRequestData();
        }

        /// <summary>
        /// Gets request data to write multiple registers.
        /// </summary>
        /// <returns>The request data.</returns>
        /// <remarks>
        /// Before calling this method, the containedMappings must have been arranged according to Address ascending order
        /// and then BitPosition ascending order.
        /// </remarks>
        private IEnumerable<ModbusTransactionRequestData> GetWriteMultipleRegistersRequestData()
        {
            var requests = new List<ModbusTransactionRequestData>();
            var startAddress = ContainedMappings[0].Address;
            var endAddress = ContainedMappings[ContainedMappings.Count - 1].Address;
            var request = new WriteRegistersRequestData { BusMappingConfig = this.BusMappingConfig };
            var mappings = GetParameterMappings(startAddress);
            request.AddRange(mappings);
            for (int address = startAddress + 1; address <= endAddress; address++)
            {
                mappings = GetParameterMappings(address);
                if (mappings.Count > 0)
                {
                    // A register that is only partly covered has to go in its own request, because
                    // a multi-register write would overwrite the bits between mappings. The
                    // running request is closed whenever the request so far or the next register
                    // has bits left over.
                    if (request.NotFullyOccupiesRegisters() || IsRegisterNotFullyOccupied(address))
                    {
                        // A closed request that fits in one register may still need its other
                        // mappings added before it is sent as a whole-register write.
                        if (request.GetRequestType() == RequestType.WriteSingleRegisterRequest)
                        {
                            requests.AddRange(request.GetWriteSingleRegisterRequestData());
                        }
                        else
                        {
                            requests.Add(request);
                        }
                        request = new WriteRegistersRequestData { BusMappingConfig = this.BusMappingConfig };
                    }
                    request.AddRange(mappings);
                }
            }
            // The last running request is closed by the same rule as the ones inside the loop.
            if (request.GetRequestType() == RequestType.WriteSingleRegisterRequest)
            {
                requests.AddRange(request.GetWriteSingleRegisterRequestData());
            }
            else
            {
                requests.Add(request);
            }
            return requests;
        }

        /// <summary>
        /// Judges whether the containedMappings not fully occupy registers.
        /// </summary>
        /// <returns>True if not fully occupied, false otherwise.</returns>
        private bool NotFullyOccupiesRegisters()
        {
            // Only the total bit count is checked. Full registers give a total that is a multiple
            // of 16, for example 16 + 32 gives 48.
            return ContainedMappings.Sum(mapping => mapping.BitLength) % 16 != 0;
        }
        #endregion

        #region Enumerations

        /// <summary>
        /// Enumeration type indicating different types of request being generated.
        /// </summary>
        public enum RequestType
        {
            MaskWriteRegisterRequest,
            WriteSingleRegisterRequest,
            WriteMultipleRegistersRequest
        }

        #endregion
    }
}
