/*
 * Reads input-register responses into input-register parameter mappings. It supplies
 * ReadRegisterResponseMapper with the response id and register values, the request's inclusive
 * address range, a filter admitting only input-register mappings, and the final write of a
 * register slice to a mapping. The wrong response or request type raises ArgumentException, and a
 * mapping of the wrong kind raises FdtOperationFailedException when its value is set.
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
    internal sealed class ReadInputRegisterResponseMapper : ReadRegisterResponseMapper<ModbusReadInputRegistersResponse>
    {
        public ReadInputRegisterResponseMapper([NotNull] ModbusBusMappingJob modbusBusMappingJob, [CanBeNull] IModbusTransactionResponseMapper nextMapper)
            : base(modbusBusMappingJob, nextMapper) {}

        /// <summary>
        /// Throws ArgumentException naming the response parameter when the response is of another
        /// type, such as a holding-register response.
        /// </summary>
        protected override ModbusReadResponseData<ushort[]> GetResponseData([NotNull] TransactionResponse response)
        {
            var inputRegistersResponse = response as ModbusReadInputRegistersResponse;
            if (inputRegistersResponse == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Invalid response type, the response type should be ModbusReadInputRegistersResponse."),"response");
            }

            string responseId = inputRegistersResponse.Id;
            ushort[] registerValues = inputRegistersResponse.RegisterValues;
            return new ModbusReadResponseData<ushort[]>(responseId, registerValues);
        }

        /// <summary>
        /// StartAddress 0 and Quantity 125 give the inclusive range 0 to 124.
        /// </summary>
        protected override ModbusAddressRange GetAddressRange([NotNull] TransactionRequest request)
        {
            var inputRegistersRequest = request as ModbusReadInputRegistersRequest;
            if (inputRegistersRequest == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Invalid request type, the request type should be ModbusReadInputRegistersRequest."), "request");
            }

            ushort startAddress = inputRegistersRequest.StartAddress;
            int endAddressIntValue = startAddress + inputRegistersRequest.Quantity - 1;
            return new ModbusAddressRange(startAddress, (ushort)endAddressIntValue);
        }

        /// <summary>
        /// Holding-register mappings return false here even at matching addresses, which keeps the
        /// two register areas apart.
        /// </summary>
        protected override bool IsTargetParameterMapping([NotNull] ModbusParameterMappingBase parameterMapping)
        {
            if (parameterMapping is InputRegisterParameterMappingBase)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Receives only the registers this parameter occupies, sliced by MapToParameter in
        /// ReadRegisterResponseMapper. A mapping that is not an input-register mapping fails with
        /// the parameter id and the expected base type's assembly-qualified name.
        /// </summary>
        protected override void SetParameterValue(ushort[] value, [NotNull] ModbusParameterMappingBase parameterMapping, [NotNull] IParameterAccess parameterAccess)
        {
            var inputRegParameterMapping = parameterMapping as InputRegisterParameterMappingBase;
            if (inputRegParameterMapping == null)
            {
                throw new FdtOperationFailedException(string.Format(CultureInfo.InvariantCulture, "The parameter mapping of parameter {0} isn't compatible with the transaction response type, the parameter mapping should be derived from type {1}",
                    parameterMapping.ParameterId, typeof(InputRegisterParameterMappingBase).AssemblyQualifiedName));
            }

            inputRegParameterMapping.SetValue(value, parameterAccess);
        }
    }
}
