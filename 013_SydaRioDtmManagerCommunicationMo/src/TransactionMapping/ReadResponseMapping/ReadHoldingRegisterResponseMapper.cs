/*
 * Handles read-holding-registers responses in the mapper chain. It gives the register values of
 * the response to the register base class, turns the request into the inclusive address span it
 * asked for, and accepts any mapping derived from the holding-register mapping base. The register
 * base class cuts out only the registers a mapping covers and passes that slice back here, where
 * the holding-register mapping decodes and stores it through its SetValue. Input-register mappings
 * at the same addresses are not touched.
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
    internal sealed class ReadHoldingRegisterResponseMapper : ReadRegisterResponseMapper<ModbusReadHoldingRegistersResponse>
    {
        public ReadHoldingRegisterResponseMapper(ModbusBusMappingJob modbusBusMappingJob, IModbusTransactionResponseMapper nextMapper)
            : base(modbusBusMappingJob, nextMapper)
        {
        }

        /// <summary>
        /// A response of another type throws ArgumentException; the wrapped data is the full
        /// register array of the response.
        /// </summary>
        protected override ModbusReadResponseData<ushort[]> GetResponseData(TransactionResponse response)
        {
            var holdingRegisterResponse = response as ModbusReadHoldingRegistersResponse;
            if (holdingRegisterResponse == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Invalid response type, the response type should be ModbusReadHoldingRegistersResponse."), "response");
            }

            var responseId = holdingRegisterResponse.Id;
            // Element i holds the register at StartAddress plus i of the matching request.
            var rawData = holdingRegisterResponse.RegisterValues;
            return new ModbusReadResponseData<ushort[]>(responseId, rawData);
        }

        protected override ModbusAddressRange GetAddressRange(TransactionRequest request)
        {
            var holdingRegisterRequest = request as ModbusReadHoldingRegistersRequest;
            if (holdingRegisterRequest == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Invalid request type, the request type should be ModbusReadHoldingRegistersRequest."), "request");
            }

            var startAddress = holdingRegisterRequest.StartAddress;
            // Inclusive end: start 40 with quantity 3 gives 42.
            var endAddress = startAddress + holdingRegisterRequest.Quantity - 1;

            return new ModbusAddressRange(startAddress, (ushort)endAddress);
        }

        protected override bool IsTargetParameterMapping(ModbusParameterMappingBase parameterMapping)
        {
            // The is test accepts every type derived from the holding-register mapping base, so
            // all value types mapped onto holding registers are handled here.
            if (parameterMapping is HoldingRegisterParameterMappingBase)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// value holds only the registers this mapping covers, starting with the register at the
        /// mapping's address.
        /// </summary>
        protected override void SetParameterValue(ushort[] value, ModbusParameterMappingBase parameterMapping, IParameterAccess parameterAccess)
        {
            var holdingRegisterParameterMapping = parameterMapping as HoldingRegisterParameterMappingBase;
            if (holdingRegisterParameterMapping == null)
            {
                // A mapping of the wrong type throws FdtOperationFailedException; the base class
                // turns it into an internal error for that parameter.
                throw new FdtOperationFailedException(string.Format(CultureInfo.InvariantCulture,
                    "The parameter mapping of parameter {0} isn't compatible with the transaction response type, the parameter mapping should be derived from type {1}",
                    parameterMapping.ParameterId, typeof(HoldingRegisterParameterMappingBase).AssemblyQualifiedName));
            }

            holdingRegisterParameterMapping.SetValue(value, parameterAccess);
        }
    }
}
