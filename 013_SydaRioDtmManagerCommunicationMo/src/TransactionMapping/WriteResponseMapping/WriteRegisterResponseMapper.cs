/*
 * Restricts the write-response mapping to holding register parameter mappings, leaving the address
 * range to each concrete register write mapper.
 */
namespace SydaRio.DtmManager.Communication.Modbus.TransactionMapping.WriteResponseMapping
{
    using Cynorix.Communication.Modbus;
    using SydaRio.DtmManager.Communication.Modbus;
    using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;

    internal abstract class WriteRegisterResponseMapper<TResponseType> : ModbusWriteResponseMapperBase<TResponseType>
        where TResponseType : ModbusTransactionResponse
    {
        public WriteRegisterResponseMapper(
            ModbusBusMappingJob modbusBusMappingJob, IModbusTransactionResponseMapper nextMapper)
            : base(modbusBusMappingJob, nextMapper)
        {
        }

        /// <summary>
        /// Matches HoldingRegisterParameterMappingBase and its derived types. Unlike the coil
        /// variant this override is not sealed, so a subclass could replace it.
        /// </summary>
        protected override bool IsTargetParameterMapping(ModbusParameterMappingBase parameterMapping)
        {
            if (parameterMapping is HoldingRegisterParameterMappingBase)
            {
                return true;
            }

            return false;
        }
    }
}
