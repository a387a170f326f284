/*
 * Reads discrete-input responses into discrete-input parameter mappings by supplying the
 * type-specific pieces to ReadIoResponseMapper. These pieces extract the response id and status
 * bits, compute the request's address range, filter mappings to DiscreteInputParameterMapping and
 * write a single bit into one of them. Wrong response or request types raise ArgumentException,
 * and a mapping of the wrong type at the write step raises FdtOperationFailedException.
 */
using System;
using System.Collections;
using System.Globalization;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using JetBrains.Annotations;
using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

namespace SydaRio.DtmManager.Communication.Modbus.TransactionMapping.ReadResponseMapping
{
    internal sealed class ReadDiscreteInputsResponseMapper : ReadIoResponseMapper<ModbusReadDiscreteInputsResponse>
    {
        public ReadDiscreteInputsResponseMapper([NotNull] ModbusBusMappingJob modbusBusMappingJob, [CanBeNull] IModbusTransactionResponseMapper nextMapper)
            : base(modbusBusMappingJob, nextMapper) {}

        /// <summary>
        /// Pairs the response id with the response's BitArray of input states; any other response
        /// type is rejected with ArgumentException.
        /// </summary>
        protected override ModbusReadResponseData<BitArray> GetResponseData([NotNull] TransactionResponse response)
        {
            var discreteInputsResponse = response as ModbusReadDiscreteInputsResponse;
            if (discreteInputsResponse == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Invalid response type, the response type should be ModbusReadDiscreteInputsResponse."), "response");
            }

            string responseId = discreteInputsResponse.Id;
            BitArray discreteInputsStatus = discreteInputsResponse.DiscreteInputsStatus;
            return new ModbusReadResponseData<BitArray>(responseId, discreteInputsStatus);
        }

        /// <summary>
        /// The range is inclusive and computed in int before the ushort cast, so StartAddress 10
        /// with Quantity 8 yields 10 to 17.
        /// </summary>
        protected override ModbusAddressRange GetAddressRange([NotNull] TransactionRequest request)
        {
            var discreteInputsRequest = request as ModbusReadDiscreteInputsRequest;
            if (discreteInputsRequest == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Invalid request type, the request type should be ModbusReadDiscreteInputsRequest."), "request");
            }

            ushort startAddress = discreteInputsRequest.StartAddress;
            int endAddressIntValue = startAddress + discreteInputsRequest.Quantity - 1;
            return new ModbusAddressRange(startAddress, (ushort)endAddressIntValue);
        }

        /// <summary>
        /// Returns false for every other mapping type, including coil mappings at the same
        /// addresses, because only discrete-input mappings belong to this response.
        /// </summary>
        protected override bool IsTargetParameterMapping([NotNull] ModbusParameterMappingBase parameterMapping)
        {
            if (parameterMapping is DiscreteInputParameterMapping)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Repeats the type test from IsTargetParameterMapping, so a mismatched mapping fails with
        /// an FdtOperationFailedException. That error names the parameter id and the expected
        /// type's assembly-qualified name instead of surfacing as a null reference.
        /// </summary>
        protected override void SetParameterValue(bool value, [NotNull] ModbusParameterMappingBase parameterMapping, [NotNull] IParameterAccess parameterAccess)
        {
            var discreteInputMapping = parameterMapping as DiscreteInputParameterMapping;
            if (discreteInputMapping == null)
            {
                throw new FdtOperationFailedException(string.Format(CultureInfo.InvariantCulture, "The parameter mapping of parameter {0} isn't compatible with the transaction response type, the parameter mapping should be type {1}",
                    parameterMapping.ParameterId, typeof(DiscreteInputParameterMapping).AssemblyQualifiedName));
            }

            discreteInputMapping.SetValue(value, parameterAccess);
        }
    }
}
