/*
 * Base for bit-oriented read responses: it turns a mapping's address into an offset within the
 * response's BitArray and passes that single bit to a subclass, which only has to store it.
 */
using System.Collections;
using System.Globalization;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using JetBrains.Annotations;
using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

namespace SydaRio.DtmManager.Communication.Modbus.TransactionMapping.ReadResponseMapping
{
    internal abstract class ReadIoResponseMapper<TResponseType> : ModbusReadResponseMapperBase<BitArray, TResponseType>
        where TResponseType : ModbusTransactionResponse
    {
        protected ReadIoResponseMapper(ModbusBusMappingJob modbusBusMappingJob, IModbusTransactionResponseMapper nextMapper) : base(modbusBusMappingJob, nextMapper) {}

        /// <summary>
        /// The offset is the mapping address minus the request's start address, so start 100 and
        /// address 103 read rawData[3]. A negative offset throws here, while an offset past the
        /// array end is left to the BitArray indexer, which throws ArgumentOutOfRangeException.
        /// </summary>
        protected sealed override void MapToParameter([NotNull] BitArray rawData, int startAddress, [NotNull] ModbusParameterMappingBase parameterMapping,
            [NotNull] IParameterAccess parameterAccess)
        {
            int index = parameterMapping.Address - startAddress;
            if (index < 0)
            {
                throw new FdtOperationFailedException(string.Format(CultureInfo.InvariantCulture, "The response rawData doesn't contain the value of parameter {0}.", parameterMapping.ParameterId));
            }

            bool value = rawData[index];
            SetParameterValue(value, parameterMapping, parameterAccess);
        }

        protected abstract void SetParameterValue(bool value, [NotNull] ModbusParameterMappingBase parameterMapping, [NotNull] IParameterAccess parameterAccess);
    }
}
