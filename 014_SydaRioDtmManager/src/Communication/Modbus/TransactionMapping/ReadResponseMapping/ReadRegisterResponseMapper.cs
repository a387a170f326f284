/*
 * Base for register read responses: it finds where a parameter's first register sits in the
 * response, works out how many registers its bit position and length span, copies that slice and
 * hands it to a subclass to store. Registers are passed whole; no bit masking happens here.
 */
using System.Globalization;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using JetBrains.Annotations;
using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

namespace SydaRio.DtmManager.Communication.Modbus.TransactionMapping.ReadResponseMapping
{
    internal abstract class ReadRegisterResponseMapper<TResponseType> : ModbusReadResponseMapperBase<ushort[], TResponseType>
        where TResponseType : ModbusTransactionResponse
    {
        protected ReadRegisterResponseMapper(ModbusBusMappingJob modbusBusMappingJob, IModbusTransactionResponseMapper nextMapper) : base(modbusBusMappingJob, nextMapper) {}

        /// <summary>
        /// The offset is Address minus startAddress. A negative offset throws here, while a slice
        /// running past the array end fails in the copy with IndexOutOfRangeException.
        /// </summary>
        protected sealed override void MapToParameter([NotNull] ushort[] rawData, int startAddress, [NotNull] ModbusParameterMappingBase parameterMapping,
            [NotNull] IParameterAccess parameterAccess)
        {
            int index = parameterMapping.Address - startAddress;
            if (index < 0)
            {
                throw new FdtOperationFailedException(string.Format(CultureInfo.InvariantCulture, "The response rawData doesn't contain the value of parameter {0}.", parameterMapping.ParameterId));
            }

            int registerCountParameterOccupies = GetRegisterCountParameterOccupies(parameterMapping);
            ushort[] value = ExtractValueFromRawData(index, registerCountParameterOccupies, rawData);
            SetParameterValue(value, parameterMapping, parameterAccess);
        }

        protected abstract void SetParameterValue(ushort[] value, [NotNull] ModbusParameterMappingBase parameterMapping, [NotNull] IParameterAccess parameterAccess);

        /// <summary>
        /// One register unless BitPosition + BitLength exceeds 16; otherwise the bits beyond the
        /// starting register are added, rounded up to whole registers. BitPosition 8 with BitLength
        /// 32 leaves 16 - 8 = 8 bits in the first register and 24 remaining, and 24/16 = 1 plus 1
        /// for the remainder of 8 gives 3 registers. BitPosition 0 with BitLength 16 gives 1.
        /// </summary>
        private int GetRegisterCountParameterOccupies(ModbusParameterMappingBase parameterMapping)
        {
            int registerCount = 1;
            if (parameterMapping.BitPosition + parameterMapping.BitLength > ModbusMappingConstants.BitCountOfOneRegister)
            {
                int lastRegisterBitLength = ModbusMappingConstants.BitCountOfOneRegister - parameterMapping.BitPosition;
                int remainingBitsLength = parameterMapping.BitLength - lastRegisterBitLength;
                registerCount += remainingBitsLength/ModbusMappingConstants.BitCountOfOneRegister;
                if (remainingBitsLength % ModbusMappingConstants.BitCountOfOneRegister != 0)
                {
                    registerCount++;
                }
            }

            return registerCount;
        }

        private ushort[] ExtractValueFromRawData(int startIndex, int count, [NotNull] ushort[] rawData)
        {
            ushort[] result = new ushort[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = rawData[startIndex + i];
            }

            return result;
        }
    }
}
