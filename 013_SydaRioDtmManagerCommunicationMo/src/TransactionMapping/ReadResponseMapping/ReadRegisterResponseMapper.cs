using Fdt;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using System.Globalization;

namespace SydaRio.DtmManager.Communication.Modbus.TransactionMapping.ReadResponseMapping
{
    internal abstract class ReadRegisterResponseMapper<TResponseType> : ModbusReadResponseMapperBase<ushort[], TResponseType> 
        where TResponseType : ModbusTransactionResponse
    {
        protected abstract void SetParameterValue(ushort[] value, ModbusParameterMappingBase parameterMapping, IParameterAccess parameterAccess);

        protected ReadRegisterResponseMapper(ModbusBusMappingJob modbusBusMappingJob, IModbusTransactionResponseMapper nextMapper)
            : base(modbusBusMappingJob, nextMapper)
        {
        }

        /// <summary>
        /// Example: start 100 and mapping address 102 give index 2, and that index becomes the
        /// first register of the slice.
        /// </summary>
        protected sealed override void MapToParameter(ushort[] rawData, int startAddress, ModbusParameterMappingBase parameterMapping, IParameterAccess parameterAccess)
        {
            var index = parameterMapping.Address - startAddress;
            if (index < 0)
            {
                throw new FdtOperationFailedException(string.Format(CultureInfo.InvariantCulture,
                    "The response rawData doesn't contain the value of parameter {0}.", parameterMapping.ParameterId));
            }

            // BitPosition and BitLength come from the mapping; only the registers they span are
            // taken from the response.
            var occupiedRegisterCount = GetRegisterCountParameterOccupies(parameterMapping);
            var relatedRawData = ExtractValueFromRawData(index, occupiedRegisterCount, rawData);

            SetParameterValue(relatedRawData, parameterMapping, parameterAccess);
        }

        /// <summary>
        /// Counts registers from the bit span. BitPosition 8 and BitLength 32 give 40, which is
        /// more than 16: the first register holds 8 bits, 24 remain, 24/16 adds 1 and the remainder
        /// 8 adds 1, giving 3. BitPosition 0 and BitLength 16 stay at 1.
        /// </summary>
        private int GetRegisterCountParameterOccupies(ModbusParameterMappingBase parameterMapping)
        {
            var occupiedRegisterCount = 1;
            
            if (parameterMapping.BitPosition + parameterMapping.BitLength > ModbusMappingConstants.BitCountOfOneRegister)
            {
                var firstRegisterBitCount = ModbusMappingConstants.BitCountOfOneRegister - parameterMapping.BitPosition;
                var restBitCount = parameterMapping.BitLength - firstRegisterBitCount;
                occupiedRegisterCount += restBitCount/ModbusMappingConstants.BitCountOfOneRegister;

                if (restBitCount%ModbusMappingConstants.BitCountOfOneRegister != 0)
                {
                    occupiedRegisterCount++;
                }
            }

            return occupiedRegisterCount;
        }

        /// <summary>
        /// Copies count registers from startIndex; a slice reaching past rawData throws
        /// IndexOutOfRangeException, which the base class reports as an internal error.
        /// </summary>
        private ushort[] ExtractValueFromRawData(int startIndex, int count, ushort[] rawData)
        {
            var extractedValue = new ushort[count];
            for (int i = 0; i < count; i++)
            {
                extractedValue[i] = rawData[startIndex + i];
            }

            return extractedValue;
        }
    }
}
