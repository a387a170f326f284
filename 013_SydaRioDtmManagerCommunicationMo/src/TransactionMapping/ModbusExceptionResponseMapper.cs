/*
 * Marks parameters as failed when a Modbus exception response arrives, and otherwise passes the
 * response to the next mapper in the chain. On an exception response it finds the request with the
 * same Id and reads the service from the response. From these it works out the inclusive address
 * range the request covered. It then selects the parameter mappings whose table type matches the
 * service and whose address falls in that range. Each selected mapping that the bus mapping job
 * accepts gets an error text, and the same text is pushed to its influenced parameters.
 */
namespace SydaRio.DtmManager.Communication.Modbus.TransactionMapping
{
    using System;
    using System.Collections.Generic;
    using Fdt;
    using Cynorix.Communication;
    using Cynorix.Communication.Modbus;
    using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;
    using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

    /// <summary>
    /// One link of a response-mapper chain. It handles only ModbusExceptionResponse instances and
    /// forwards everything else unchanged to _nextMapper.
    /// </summary>
    internal sealed class ModbusExceptionResponseMapper : IModbusTransactionResponseMapper
    {
        /// <summary>
        /// Decides which mappings may be marked, and receives the error state for parameters
        /// influenced by a failed mapping. It is required, so the constructor rejects null.
        /// </summary>
        private readonly ModbusBusMappingJob _modbusBusMappingJob;
        /// <summary>
        /// The following link in the chain. It may be null: a response this mapper does not handle
        /// is then silently ignored.
        /// </summary>
        private readonly IModbusTransactionResponseMapper _nextMapper;

        /// <summary>
        /// Only the bus mapping job is checked for null. A null nextMapper is allowed and makes
        /// this mapper the end of the chain.
        /// </summary>
        public ModbusExceptionResponseMapper(
            ModbusBusMappingJob modbusBusMappingJob,
            IModbusTransactionResponseMapper nextMapper)
        {
            if (modbusBusMappingJob == null)
            {
                throw new ArgumentNullException("modbusBusMappingJob");
            }

            this._modbusBusMappingJob = modbusBusMappingJob;
            this._nextMapper = nextMapper;
        }
        /// <summary>
        /// All four arguments are checked before any dispatch, so a null argument throws here even
        /// when the response would only have been forwarded.
        /// </summary>
        public void MapToParameters(TransactionResponse response, IEnumerable<Cynorix.Communication.TransactionRequest> requests, IEnumerable<ModbusParameterMappingBase> parameterMappings, IParameterAccess parameterAccess)
        {
            if (response == null)
            {
                throw new ArgumentNullException("response");
            }

            if (requests == null)
            {
                throw new ArgumentNullException("requests");
            }

            if (parameterMappings == null)
            {
                throw new ArgumentNullException("parameterMappings");
            }

            if (parameterAccess == null)
            {
                throw new ArgumentNullException("parameterAccess");
            }

            // The type test must come first, because GetModbusServiceType casts the response and
            // relies on it being an exception response.
            if (this.IsTargetResponse(response))
            {
                // Throws FdtOperationFailedException if no request carries the response's Id, so
                // nothing is marked in that case.
                Cynorix.Communication.TransactionRequest correspondingRequest =
                    this.FindCorrespondingRequest(response.Id, requests);

                // The service comes from the exception response, not from the request. It selects
                // both the request type that GetAddressRange expects and the mapping type that is
                // matched.
                ModbusServiceEnum modbusService = this.GetModbusServiceType(response);
                ModbusAddressRange addressRange = this.GetAddressRange(modbusService, correspondingRequest);

                foreach (ModbusParameterMappingBase parameterMapping in
                    this.FindCorrespondingParameterMappings(modbusService, addressRange, parameterMappings))
                {
                    // Mappings in the range that the job reports as not mappable are skipped and
                    // keep their current state.
                    if (this._modbusBusMappingJob.CanBeMapped(parameterMapping))
                    {
                        // The mapping's own error is set first, then the same message is
                        // propagated to the parameters that depend on this mapping's parameter.
                        parameterMapping.SetErrorInfo("Modbus Function error.", parameterAccess);
                        this._modbusBusMappingJob.UpdateInfluencedParametersState(
                            parameterMapping.ParameterId, "Modbus Function error.");
                    }
                }
            }
            else if (this._nextMapper != null)
            {
                // Every argument is passed through as received, so the next mapper sees exactly
                // the same inputs.
                this._nextMapper.MapToParameters(response, requests, parameterMappings, parameterAccess);
            }
        }

        private bool IsTargetResponse(TransactionResponse response)
        {
            if (response is ModbusExceptionResponse)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Linear search returning the first request whose Id equals transactionId by string
        /// equality. An empty sequence, or one with no match, throws FdtOperationFailedException.
        /// </summary>
        protected Cynorix.Communication.TransactionRequest FindCorrespondingRequest(
            string transactionId,
            IEnumerable<Cynorix.Communication.TransactionRequest> requests)
        {
            foreach (Cynorix.Communication.TransactionRequest request in requests)
            {
                if (request.Id == transactionId)
                {
                    return request;
                }
            }

            throw new FdtOperationFailedException("Can't find corresponding TransactionRequest.");
        }

        private ModbusServiceEnum GetModbusServiceType(TransactionResponse response)
        {
            // Called only after IsTargetResponse returned true, which is what makes the as-cast
            // non-null here.
            return (response as ModbusExceptionResponse).ModbusService;
        }

        /// <summary>
        /// Builds an inclusive range from the request's fields, chosen per service. Read services
        /// span StartAddress to StartAddress + Quantity − 1; for example ReadHoldingRegisters with
        /// start 100 and quantity 10 gives 100..109. Single writes and MaskWriteRegister cover one
        /// address, so start equals end.
        /// </summary>
        private ModbusAddressRange GetAddressRange(
            ModbusServiceEnum modbusService, Cynorix.Communication.TransactionRequest request)
        {
            ushort startAddress = 0;
            ushort endAddress = 0;

            if (modbusService == ModbusServiceEnum.ReadCoils)
            {
                ModbusReadCoilsRequest readCoilRequest = request as ModbusReadCoilsRequest;
                startAddress = readCoilRequest.StartAddress;
                endAddress = (ushort)(startAddress + readCoilRequest.Quantity - 1);
            }
            else if (modbusService == ModbusServiceEnum.ReadDiscreteInputs)
            {
                ModbusReadDiscreteInputsRequest readDiscreteInputsRequest =
                    request as ModbusReadDiscreteInputsRequest;

                startAddress = readDiscreteInputsRequest.StartAddress;
                endAddress = (ushort)(startAddress + readDiscreteInputsRequest.Quantity - 1);
            }
            else if (modbusService == ModbusServiceEnum.ReadHoldingRegisters)
            {
                ModbusReadHoldingRegistersRequest readHoldingRegistersRequest =
                    request as ModbusReadHoldingRegistersRequest;
                startAddress = readHoldingRegistersRequest.StartAddress;
                endAddress = (ushort)(startAddress + readHoldingRegistersRequest.Quantity - 1);
            }
            else if (modbusService == ModbusServiceEnum.ReadInputRegisters)
            {
                ModbusReadInputRegistersRequest readInputRegistersRequest =
                    request as ModbusReadInputRegistersRequest;
                startAddress = readInputRegistersRequest.StartAddress;
                endAddress = (ushort)(startAddress + readInputRegistersRequest.Quantity - 1);
            }
            else if (modbusService == ModbusServiceEnum.WriteSingleCoil)
            {
                ModbusWriteSingleCoilRequest writeSingleCoilRequest =
                    request as ModbusWriteSingleCoilRequest;
                startAddress = writeSingleCoilRequest.OutputAddress;
                endAddress = startAddress;
            }
            else if (modbusService == ModbusServiceEnum.WriteSingleRegister)
            {
                ModbusWriteSingleRegisterRequest writeSingleRegisterRequest =
                    request as ModbusWriteSingleRegisterRequest;
                startAddress = writeSingleRegisterRequest.OutputAddress;
                endAddress = startAddress;
            }
            else if (modbusService == ModbusServiceEnum.WriteMultipleCoils)
            {
                ModbusWriteMultipleCoilsRequest writeMultipleCoilsRequest =
                    request as ModbusWriteMultipleCoilsRequest;
                startAddress = writeMultipleCoilsRequest.OutputAddress;
                // The span of a multiple-coil write is the number of coil values sent. For
                // example, output address 20 with 8 values gives 20..27.
                endAddress = (ushort)(startAddress + writeMultipleCoilsRequest.MultipleCoilValues.Count - 1);
            }
            else if (modbusService == ModbusServiceEnum.WriteMultipleRegisters)
            {
                ModbusWriteMultipleRegistersRequest writeMultipleRegistersRequest =
                    request as ModbusWriteMultipleRegistersRequest;
                startAddress = writeMultipleRegistersRequest.OutputAddress;
                // The span of a multiple-register write is the length of the register value array.
                // For example, address 0 with 3 values gives 0..2.
                endAddress = (ushort)(startAddress + writeMultipleRegistersRequest.RegisterValues.Length - 1);
            }
            else if (modbusService == ModbusServiceEnum.MaskWriteRegister)
            {
                ModbusMaskWriteRegisterRequest maskWriteRegisterRequest = request as ModbusMaskWriteRegisterRequest;
                startAddress = maskWriteRegisterRequest.ReferenceAddress;
                endAddress = startAddress;
            }
            else
            {
                // Any other service throws FdtOperationFailedException, so exception responses for
                // those services mark nothing.
                throw new FdtOperationFailedException(
                    string.Format("Don't support Modbus Service: {0}", modbusService.ToString()));
            }

            return new ModbusAddressRange(startAddress, endAddress);
        }

        /// <summary>
        /// Returns a new list, in input order, of mappings that match the service's table type and
        /// whose Address lies inside the range with both ends included. It is empty when none
        /// match.
        /// </summary>
        private IEnumerable<ModbusParameterMappingBase> FindCorrespondingParameterMappings(
            ModbusServiceEnum modbusService,
            ModbusAddressRange modbusAddressRange,
            IEnumerable<ModbusParameterMappingBase> parameterMappings)
        {
            List<ModbusParameterMappingBase> result = new List<ModbusParameterMappingBase>();

            foreach (ModbusParameterMappingBase parameterMapping in parameterMappings)
            {
                if (this.IsTargetParameterMapping(parameterMapping, modbusService))
                {
                    if (parameterMapping.Address >= modbusAddressRange.StartAddress &&
                        parameterMapping.Address <= modbusAddressRange.EndAddress)
                    {
                        result.Add(parameterMapping);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Maps each service to the Modbus table it addresses. Coil services match
        /// CoilParameterMapping, discrete input reads match DiscreteInputParameterMapping, the
        /// holding register services match HoldingRegisterParameterMappingBase, and input register
        /// reads match InputRegisterParameterMappingBase.
        /// </summary>
        private bool IsTargetParameterMapping(
            ModbusParameterMappingBase parameterMapping,
            ModbusServiceEnum modbusService)
        {
            if (modbusService == ModbusServiceEnum.ReadCoils ||
                modbusService == ModbusServiceEnum.WriteSingleCoil ||
                modbusService == ModbusServiceEnum.WriteMultipleCoils)
            {
                if (parameterMapping is CoilParameterMapping)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (modbusService == ModbusServiceEnum.ReadDiscreteInputs)
            {
                if (parameterMapping is DiscreteInputParameterMapping)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (modbusService == ModbusServiceEnum.ReadHoldingRegisters ||
                     modbusService == ModbusServiceEnum.WriteSingleRegister ||
                     modbusService == ModbusServiceEnum.WriteMultipleRegisters ||
                     modbusService == ModbusServiceEnum.MaskWriteRegister)
            {
                // The is test also accepts any type derived from
                // HoldingRegisterParameterMappingBase.
                if (parameterMapping is HoldingRegisterParameterMappingBase)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (modbusService == ModbusServiceEnum.ReadInputRegisters)
            {
                if (parameterMapping is InputRegisterParameterMappingBase)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // Kept in step with GetAddressRange, which rejects the same services before this
                // method is reached.
                throw new FdtOperationFailedException(
                    string.Format("Don't support Modbus Service: {0}", modbusService.ToString()));
            }
        }
    }

    /// <summary>
    /// Inclusive, immutable address span. Start and end may be equal for a single address.
    /// </summary>
    internal class ModbusAddressRange
    {
        public ModbusAddressRange(ushort startAddress, ushort endAddress)
        {
            // Rejects reversed bounds. This is also where an end address that wrapped below the
            // start during a ushort cast surfaces as an ArgumentException.
            if (startAddress > endAddress)
            {
                throw new ArgumentException("startAddress can't be greater than endAddress.");
            }

            this.StartAddress = startAddress;
            this.EndAddress = endAddress;
        }

        public ushort StartAddress { get; private set; }

        public ushort EndAddress { get; private set; }
    }
}
