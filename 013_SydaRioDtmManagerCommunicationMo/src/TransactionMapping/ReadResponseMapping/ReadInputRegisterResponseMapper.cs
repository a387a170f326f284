/*
 * Handles read-input-registers responses in the mapper chain. It exposes the response's register
 * values, turns the request into the inclusive address span it asked for, and accepts any mapping
 * derived from the input-register mapping base. The register base class slices out the registers
 * each mapping covers and returns the slice here, where the input-register mapping stores it
 * through its SetValue. Holding-register mappings at the same addresses are left to their own
 * mapper, since the two register kinds are read by separate request types.
 */
using System;
using Fdt;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using System.Globalization;
using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

namespace SydaRio.DtmManager.Communication.Modbus.TransactionMapping.ReadResponseMapping
{
    internal sealed class ReadInputRegisterResponseMapper : ReadRegisterResponseMapper<ModbusReadInputRegistersResponse>
    {
        public ReadInputRegisterResponseMapper(ModbusBusMappingJob modbusBusMappingJob, IModbusTransactionResponseMapper nextMapper)
            : base(modbusBusMappingJob, nextMapper)
        {
        }

        /// <summary>
        /// Any other response type causes an ArgumentException naming the expected type.
        /// </summary>
        protected override ModbusReadResponseData<ushort[]> GetResponseData(TransactionResponse response)
        {
            var inputRegisterResponse = response as ModbusReadInputRegistersResponse;
            if (inputRegisterResponse == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Invalid response type, the response type should be ModbusReadInputRegistersResponse."), "response");
            }

            var responseId = inputRegisterResponse.Id;
            // Element i is the register at StartAddress plus i of the matching request.
            var rawData = inputRegisterResponse.RegisterValues;
            return new ModbusReadResponseData<ushort[]>(responseId, rawData);
        }

        protected override ModbusAddressRange GetAddressRange(TransactionRequest request)
        {
            var inputRegisterRequest = request as ModbusReadInputRegistersRequest;
            if (inputRegisterRequest == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Invalid request type, the request type should be ModbusReadInputRegistersRequest."), "request");
            }

            var startAddress = inputRegisterRequest.StartAddress;
            // Inclusive end: start 5 with quantity 2 gives 6.
            var endAddress = startAddress + inputRegisterRequest.Quantity - 1;

            return new ModbusAddressRange(startAddress, (ushort)endAddress);
        }

        protected override bool IsTargetParameterMapping(ModbusParameterMappingBase parameterMapping)
        {
            // Every type derived from the input-register mapping base is accepted.
            if (parameterMapping is InputRegisterParameterMappingBase)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// value holds only this mapping's registers, in address order from the mapping's own
        /// address.
        /// </summary>
        protected override void SetParameterValue(ushort[] value, ModbusParameterMappingBase parameterMapping, IParameterAccess parameterAccess)
        {
            var inputRegisterParameterMapping = parameterMapping as InputRegisterParameterMappingBase;
            if (inputRegisterParameterMapping == null)
            {
                // A mismatch throws FdtOperationFailedException, which the base class records as
                // an internal error for that parameter alone.
                throw new FdtOperationFailedException(string.Format(CultureInfo.InvariantCulture,
                    "The parameter mapping of parameter {0} isn't compatible with the transaction response type, the parameter mapping should be derived from type {1}",
                    parameterMapping.ParameterId, typeof(InputRegisterParameterMappingBase).AssemblyQualifiedName));
            }

            inputRegisterParameterMapping.SetValue(value, parameterAccess);
        }
    }
}
