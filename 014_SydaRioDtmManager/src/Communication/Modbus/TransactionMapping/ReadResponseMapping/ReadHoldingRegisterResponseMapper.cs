/*
 * Reads holding-register responses into holding-register parameter mappings by giving
 * ReadRegisterResponseMapper the pieces it cannot know. These are how to get the id and register
 * values from the response, the request's inclusive address range, which mappings qualify, and how
 * to store a register slice on a mapping. Mismatched response or request types throw
 * ArgumentException, while a mapping that is not a holding-register mapping throws
 * FdtOperationFailedException when its value is set.
 */
using System;
using System.Globalization;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using JetBrains.Annotations;
using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

namespace SydaRio.DtmManager.Communication.Modbus.TransactionMapping.ReadResponseMapping
{
    internal sealed class ReadHoldingRegisterResponseMapper : ReadRegisterResponseMapper<ModbusReadHoldingRegistersResponse>
    {
        public ReadHoldingRegisterResponseMapper([NotNull] ModbusBusMappingJob modbusBusMappingJob, [CanBeNull] IModbusTransactionResponseMapper nextMapper)
            : base(modbusBusMappingJob, nextMapper) {}

        /// <summary>
        /// Pairs the response id with the raw register values read; a response of another type is
        /// rejected with ArgumentException.
        /// </summary>
        protected override ModbusReadResponseData<ushort[]> GetResponseData([NotNull] TransactionResponse response)
        {
            var holdingRegistersResponse = response as ModbusReadHoldingRegistersResponse;
            if (holdingRegistersResponse == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Invalid response type, the response type should be ModbusReadHoldingRegistersResponse."), "response");
            }

            string responseId = holdingRegistersResponse.Id;
            ushort[] registerValues = holdingRegistersResponse.RegisterValues;
            return new ModbusReadResponseData<ushort[]>(responseId, registerValues);
        }

        /// <summary>
        /// The sum is formed in int before the ushort cast, so StartAddress 200 with Quantity 4
        /// gives the inclusive range 200 to 203.
        /// </summary>
        protected override ModbusAddressRange GetAddressRange([NotNull] TransactionRequest request)
        {
            var holdingRegistersRequest = request as ModbusReadHoldingRegistersRequest;
            if (holdingRegistersRequest == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Invalid request type, the request type should be ModbusReadHoldingRegistersRequest."), "request");
            }

            ushort startAddress = holdingRegistersRequest.StartAddress;
            int endAddressIntValue = startAddress + holdingRegistersRequest.Quantity - 1;
            return new ModbusAddressRange(startAddress, (ushort)endAddressIntValue);
        }

        /// <summary>
        /// Accepts HoldingRegisterParameterMappingBase and any class derived from it.
        /// </summary>
        protected override bool IsTargetParameterMapping([NotNull] ModbusParameterMappingBase parameterMapping)
        {
            if (parameterMapping is HoldingRegisterParameterMappingBase)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The value holds only the registers this parameter spans, already cut out of the response
        /// by MapToParameter. The cast check repeats the target test, so a mismatch yields an
        /// FdtOperationFailedException naming the parameter id and the expected base type.
        /// </summary>
        protected override void SetParameterValue(ushort[] value, [NotNull] ModbusParameterMappingBase parameterMapping, [NotNull] IParameterAccess parameterAccess)
        {
            var holdingRegParameterMapping = parameterMapping as HoldingRegisterParameterMappingBase;
            if (holdingRegParameterMapping == null)
            {
                throw new FdtOperationFailedException(string.Format(CultureInfo.InvariantCulture, "The parameter mapping of parameter {0} isn't compatible with the transaction response type, the parameter mapping should be derived from type {1}",
                    parameterMapping.ParameterId, typeof(HoldingRegisterParameterMappingBase).AssemblyQualifiedName));
            }

            holdingRegParameterMapping.SetValue(value, parameterAccess);
        }
    }
}
