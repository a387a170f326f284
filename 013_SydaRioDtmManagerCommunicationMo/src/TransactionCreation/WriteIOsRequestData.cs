using System;
using System.Collections;
using System.Linq;
using System.Globalization;

using Cynorix.Communication.Modbus;
using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

namespace SydaRio.DtmManager.Communication.Modbus.TransactionCreation
{
    sealed class WriteIOsRequestData : ModbusTransactionRequestData
    {
        #region enum type

        public enum RequestType : int
        {
            WriteSingleCoilRequest = 0,
            WriteMultipleCoilsRequest = 1,
        }
        #endregion

        #region public method

        /// <summary>
        /// Retrieve the type of request.
        /// </summary>
        /// <returns>Request type.</returns>
        public RequestType GetRequestType()
        {
            ushort startAddress = GetStartAddress();
            ushort endAddress = GetEndAddress();
            // The choice is based on the address span, not the mapping count; a group at a single
            // address always gives a single-coil write.
            if(startAddress != endAddress)
            {
                return RequestType.WriteMultipleCoilsRequest;
            }
            else
            {
                return RequestType.WriteSingleCoilRequest;
            }
        }

        /// <summary>
        /// Get value which will be written to memory.
        /// </summary>
        /// <param name="parameterAccess">
        /// A parameter access that will be written to device.
        /// </param>
        /// <returns>Value which will be written to device.</returns>
        /// <exception cref="T:System.ArgumentException">Type of mapping is invalid.</exception>
        public BitArray GetValue(IParameterAccess parameterAccess)
        {
            if(ContainedMappings.Count <= 0)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Mapping is empty."));
            }

            // Sized to the mapping count, one bit per contained mapping in order.
            BitArray returnBits = new BitArray(ContainedMappings.Count);

            for (int pos = 0; pos < ContainedMappings.Count; pos++ )
            {
                // Only coil mappings can provide a bit value; any other mapping type in a
                // write-coil group throws.
                CoilParameterMapping coilMapping = ContainedMappings[pos] as CoilParameterMapping;
                if(coilMapping == null)
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The type of mapping is not Coil parameter mapping."));
                }

                returnBits[pos] = coilMapping.GetValue(parameterAccess);
            }

            return returnBits;
        }
        #endregion

        #region protected method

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
            // Same span + 1 check as for reads, but against the write limit, which may differ from
            // the read limit.
            return GetEndAddress() - GetStartAddress() + 1 + 1 > BusMappingConfig.WriteIOsMaximumQuantity; 
        }
        #endregion
    }
}
