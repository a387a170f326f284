/*
 * Handles read-coils responses in the mapper chain. It supplies the coil status bits from the
 * response, turns the read-coils request into the address span it asked for, and limits mapping to
 * coil mappings. The shared IO base class picks each mapping's bit by address and hands it back
 * here, where it is written through the coil mapping's own SetValue.
 */
using System;
using Fdt;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using System.Collections;
using System.Globalization;
using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

namespace SydaRio.DtmManager.Communication.Modbus.TransactionMapping.ReadResponseMapping
{
    /// <summary>
    /// The base class seals MapToParameter, so this class only supplies type-specific casts and the
    /// value write.
    /// </summary>
    internal sealed class ReadCoilResponseMapper : ReadIoResponseMapper<ModbusReadCoilsResponse>
    {
        public ReadCoilResponseMapper(ModbusBusMappingJob modbusBusMappingJob, IModbusTransactionResponseMapper nextMapper)
            : base(modbusBusMappingJob, nextMapper)
        {
        }

        /// <summary>
        /// Casts with as so a wrong response type becomes an ArgumentException instead of an
        /// invalid cast.
        /// </summary>
        protected override ModbusReadResponseData<BitArray> GetResponseData(TransactionResponse response)
        {
            var coilResponse = response as ModbusReadCoilsResponse;
            if (coilResponse == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Invalid response type, the response type should be ModbusReadCoilResponse."), "response");
            }

            var responseId = coilResponse.Id;
            // Bit i of this array belongs to address StartAddress plus i of the matching request.
            var rawData = coilResponse.MultipleCoilValues;
            return new ModbusReadResponseData<BitArray>(responseId, rawData);
        }

        protected override ModbusAddressRange GetAddressRange(TransactionRequest request)
        {
            var coilRequest = request as ModbusReadCoilsRequest;
            if (coilRequest == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Invalid request type, the request type should be ModbusReadCoilRequest."), "request");
            }

            var startAddress = coilRequest.StartAddress;
            // End address is inclusive: start 10 with quantity 8 gives 17.
            var endAddress = startAddress + coilRequest.Quantity - 1;

            // The sum is computed as int and narrowed to ushort for the range.
            return new ModbusAddressRange(startAddress, (ushort)endAddress);
        }

        /// <summary>
        /// Only coil mappings are selected, so discrete-input or register mappings at the same
        /// addresses are left to their own mappers.
        /// </summary>
        protected override bool IsTargetParameterMapping(ModbusParameterMappingBase parameterMapping)
        {
            if (parameterMapping is CoilParameterMapping)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks the mapping type again because this method can be reached with any mapping; a
        /// mismatch throws FdtOperationFailedException, which the base class records as an internal
        /// error on that parameter.
        /// </summary>
        protected override void SetParameterValue(bool value, ModbusParameterMappingBase parameterMapping, IParameterAccess parameterAccess)
        {
            var coilParameterMapping = parameterMapping as CoilParameterMapping;
            if (coilParameterMapping == null)
            {
                throw new FdtOperationFailedException(string.Format(CultureInfo.InvariantCulture,
                    "The parameter mapping of parameter {0} isn't compatible with the transaction response type, the parameter mapping should be type {1}",
                    parameterMapping.ParameterId, typeof(CoilParameterMapping).AssemblyQualifiedName));
            }

            coilParameterMapping.SetValue(value, parameterAccess);
        }
    }
}
