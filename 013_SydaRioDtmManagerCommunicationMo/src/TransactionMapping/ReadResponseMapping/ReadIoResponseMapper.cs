/*
 * Maps one coil or discrete-input bit per parameter. The bit's index in the response is the
 * mapping's address minus the request's start address, and the bool at that index goes to the
 * subclass's SetParameterValue. Example: start 20 and mapping address 23 give index 3.
 */
using System.Collections;
using Fdt;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using System.Globalization;

namespace SydaRio.DtmManager.Communication.Modbus.TransactionMapping.ReadResponseMapping
{
    internal abstract class ReadIoResponseMapper<TResponseType> : ModbusReadResponseMapperBase<BitArray, TResponseType>
        where TResponseType : ModbusTransactionResponse
    {
        protected ReadIoResponseMapper(ModbusBusMappingJob modbusBusMappingJob, IModbusTransactionResponseMapper nextMapper)
            : base(modbusBusMappingJob, nextMapper)
        {
        }

        protected sealed override void MapToParameter(BitArray rawData, int startAddress, ModbusParameterMappingBase parameterMapping, IParameterAccess parameterAccess)
        {
            var index = parameterMapping.Address - startAddress;
            // An address below the start throws; an index past the end of the bit array throws
            // inside BitArray. The base class catches both as an internal error.
            if (index < 0)
            {
                throw new FdtOperationFailedException(string.Format(CultureInfo.InvariantCulture,
                    "The response rawData doesn't contain the value of parameter {0}.", parameterMapping.ParameterId));
            }

            var value = rawData[index];
            SetParameterValue(value, parameterMapping, parameterAccess);
        }

        protected abstract void SetParameterValue(bool value, ModbusParameterMappingBase parameterMapping, IParameterAccess parameterAccess);
    }
}
