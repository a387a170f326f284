/*
 * Restricts the write-response mapping to coil parameter mappings, leaving the address range to
 * each concrete coil write mapper.
 */
namespace SydaRio.DtmManager.Communication.Modbus.TransactionMapping.WriteResponseMapping
{
    using Cynorix.Communication.Modbus;
    using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;

    internal abstract class WriteCoilResponseMapper<TResponseType> 
        : ModbusWriteResponseMapperBase<TResponseType>
        where TResponseType : ModbusTransactionResponse
    {
        protected WriteCoilResponseMapper(
            ModbusBusMappingJob modbusBusMappingJob, IModbusTransactionResponseMapper nextMapper)
            : base(modbusBusMappingJob, nextMapper)
        {
        }

        /// <summary>
        /// Sealed, so every coil write mapper matches only CoilParameterMapping instances,
        /// including derived types.
        /// </summary>
        protected sealed override bool IsTargetParameterMapping(ModbusParameterMappingBase parameterMapping)
        {
            if (parameterMapping is CoilParameterMapping)
            {
                return true;
            }

            return false;
        }
    }
}
