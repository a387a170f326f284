/*
 * Handles read-discrete-inputs responses in the mapper chain. It supplies the input status bits
 * from the response, converts the read-discrete-inputs request into the inclusive address span it
 * asked for, and selects only discrete-input mappings. The IO base class finds each mapping's bit
 * from its address and passes the bool back here, where it is stored through the discrete-input
 * mapping's SetValue. Coil mappings at the same addresses are left alone, because coils and
 * discrete inputs are separate address spaces with separate mappers.
 */
using System;
using System.Collections;
using System.Globalization;
using Fdt;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

namespace SydaRio.DtmManager.Communication.Modbus.TransactionMapping.ReadResponseMapping
{
    internal sealed class ReadDiscreteInputsResponseMapper : ReadIoResponseMapper<ModbusReadDiscreteInputsResponse>
    {
        public ReadDiscreteInputsResponseMapper(ModbusBusMappingJob modbusBusMappingJob, IModbusTransactionResponseMapper nextMapper)
            : base(modbusBusMappingJob, nextMapper)
        {
        }

        /// <summary>
        /// A response of any other type produces an ArgumentException naming the expected type.
        /// </summary>
        protected override ModbusReadResponseData<BitArray> GetResponseData(TransactionResponse response)
        {
            var discreteInputResponse = response as ModbusReadDiscreteInputsResponse;
            if (discreteInputResponse == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Invalid response type, the response type should be ModbusReadDiscreteInputsResponse."), "response");
            }

            var responseId = discreteInputResponse.Id;
            // Bit i of this array holds the state of address StartAddress plus i of the matching
            // request.
            var rawData = discreteInputResponse.DiscreteInputsStatus;
            return new ModbusReadResponseData<BitArray>(responseId, rawData);
        }

        protected override ModbusAddressRange GetAddressRange(TransactionRequest request)
        {
            var discreteInputRequest = request as ModbusReadDiscreteInputsRequest;
            if (discreteInputRequest == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Invalid request type, the request type should be ModbusReadDiscreteInputsRequest."), "request");
            }

            var startAddress = discreteInputRequest.StartAddress;
            // Inclusive end: start 0 with quantity 16 gives 15.
            var endAddress = startAddress + discreteInputRequest.Quantity - 1;

            return new ModbusAddressRange(startAddress, (ushort)endAddress);
        }

        /// <summary>
        /// Only discrete-input mappings are picked, so the base class never hands another kind of
        /// mapping to SetParameterValue through normal selection.
        /// </summary>
        protected override bool IsTargetParameterMapping(ModbusParameterMappingBase parameterMapping)
        {
            if (parameterMapping is DiscreteInputParameterMapping)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A mapping of the wrong type throws FdtOperationFailedException naming the parameter; the
        /// base class catches it and sets an internal error on that parameter only.
        /// </summary>
        protected override void SetParameterValue(bool value, ModbusParameterMappingBase parameterMapping, IParameterAccess parameterAccess)
        {
            var discreteInputParameterMapping = parameterMapping as DiscreteInputParameterMapping;
            if (discreteInputParameterMapping == null)
            {
                throw new FdtOperationFailedException(string.Format(CultureInfo.InvariantCulture,
                    "The parameter mapping of parameter {0} isn't compatible with the transaction response type, the parameter mapping should be type {1}",
                    parameterMapping.ParameterId, typeof(DiscreteInputParameterMapping).AssemblyQualifiedName));
            }

            discreteInputParameterMapping.SetValue(value, parameterAccess);
        }
    }
}
