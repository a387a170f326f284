/*
 * Turns a Modbus exception response into an error state on the parameters the failing request
 * covered, and hands any other response to the next mapper in a chain. For an exception, it finds
 * the request by transaction id, derives from the reported service the inclusive address range
 * that request touched, and keeps the mappings of the matching data area whose start address lies
 * in that range. For each mapping the bus mapping job accepts, it stores a formatted error text on
 * the mapping and passes that text to the job so influenced parameter states are updated.
 * Unsupported services and unmatched ids raise FdtOperationFailedException.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using JetBrains.Annotations;
using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;
using SydaRio.DtmManager.Communication.Modbus.Resources;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

namespace SydaRio.DtmManager.Communication.Modbus.TransactionMapping.ExceptionResponseMapping
{
    /// <summary>
    /// Maps modbus exception responses to the corresponding parameters.
    /// </summary>
    /// <remarks>
    /// Relations between parameters and transactions are many to one or one to many,
    /// so when we have an exception response we need to update all the related parameters.
    /// </remarks>
    internal sealed class ModbusExceptionResponseMapper : IModbusTransactionResponseMapper
    {
        /// <summary>
        /// Decides per mapping whether the error may be applied, and receives the parameter id and
        /// message to update the state of parameters influenced by it.
        /// </summary>
        private readonly ModbusBusMappingJob _modbusBusMappingJob;
        /// <summary>
        /// Optional successor in the chain; when null, a response that is not an exception response
        /// is ignored by this mapper.
        /// </summary>
        private readonly IModbusTransactionResponseMapper _nextMapper;

        /// <summary>
        /// The job is required and checked here; a null successor is allowed and simply ends the
        /// chain.
        /// </summary>
        public ModbusExceptionResponseMapper([NotNull] ModbusBusMappingJob modbusBusMappingJob, [CanBeNull] IModbusTransactionResponseMapper nextMapper)
        {
            if (modbusBusMappingJob == null)
            {
                throw new ArgumentNullException("modbusBusMappingJob");
            }

            _modbusBusMappingJob = modbusBusMappingJob;
            _nextMapper = nextMapper;
        }

        /// <summary>
        /// All four arguments are checked before the response type is examined, so a null argument
        /// throws even when the response would only have been passed on.
        /// </summary>
        public void MapToParameters(TransactionResponse response, IEnumerable<TransactionRequest> requests, IEnumerable<ModbusParameterMappingBase> parameterMappings, IParameterAccess parameterAccess)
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

            // Only exception responses are handled here; the cast yields null for every other
            // response type, which routes it to the successor.
            ModbusExceptionResponse exceptionResponse = response as ModbusExceptionResponse;
            if (exceptionResponse != null)
            {
                //Find the modbus request which produces the error response.
                TransactionRequest correspondingRequest = FindCorrespondingRequest(exceptionResponse.Id, requests);

                //Get the corresponding address range based on the modbus service code and the transaction request.
                ModbusAddressRange addressRange = GetAddressRange(exceptionResponse.ModbusService, correspondingRequest);

                // Candidates are restricted both by data area and by address, so a mapping of
                // another area at the same address is left untouched.
                IEnumerable<ModbusParameterMappingBase> targetMappings = FindCorrespondingParameterMappings(exceptionResponse.ModbusService, addressRange, parameterMappings);

                foreach (ModbusParameterMappingBase parameterMapping in targetMappings)
                {
                    // Mappings the job rejects get no error text and trigger no state update.
                    if (_modbusBusMappingJob.CanBeMapped(parameterMapping))
                    {
                        // The message is rebuilt for each accepted mapping, but its text depends
                        // only on the exception response, so every affected parameter receives the
                        // same wording.
                        string errorMessage = FormatErrorMessage(exceptionResponse);
                        parameterMapping.SetErrorInfo(errorMessage, parameterAccess);

                        // Runs after SetErrorInfo and passes the same text that was stored on the
                        // mapping itself.
                        _modbusBusMappingJob.UpdateInfluencedParametersState(parameterMapping.ParameterId, errorMessage);
                    }
                }
            }
            else if (_nextMapper != null)
            {
                _nextMapper.MapToParameters(response, requests, parameterMappings, parameterAccess);
            }
        }

        /// <summary>
        /// Linear search that returns the first request whose Id equals the response's id by string
        /// equality. If none matches, it throws instead of returning null, so a response from an
        /// unknown transaction stops the whole mapping.
        /// </summary>
        private TransactionRequest FindCorrespondingRequest(string transactionId, IEnumerable<TransactionRequest> requests)
        {
            foreach (TransactionRequest request in requests)
            {
                if (request.Id == transactionId)
                {
                    return request;
                }
            }

            throw new FdtOperationFailedException("Can't find corresponding TransactionRequest.");
        }

        /// <summary>
        /// Derives the inclusive address range a request touched; the service reported in the
        /// exception decides which request type is expected. Read requests span StartAddress to
        /// StartAddress + Quantity - 1, so start 100 with quantity 10 gives 100 to 109. Single
        /// writes and mask writes span one address. Services outside these eight throw.
        /// </summary>
        private ModbusAddressRange GetAddressRange(ModbusServiceEnum modbusService, TransactionRequest request)
        {
            ushort startAddress = 0;
            ushort endAddress = 0;
            if (modbusService == ModbusServiceEnum.ReadCoils)
            {
                var readCoilRequest = request as ModbusReadCoilsRequest;
                if (readCoilRequest != null)
                {
                    startAddress = readCoilRequest.StartAddress;
                    endAddress = (ushort)(startAddress + readCoilRequest.Quantity - 1);
                }
            }
            else if (modbusService == ModbusServiceEnum.ReadDiscreteInputs)
            {
                var readDiscreteInputsRequest = request as ModbusReadDiscreteInputsRequest;
                if (readDiscreteInputsRequest != null)
                {
                    startAddress = readDiscreteInputsRequest.StartAddress;
                    endAddress = (ushort)(startAddress + readDiscreteInputsRequest.Quantity - 1);
                }
            }
            else if (modbusService == ModbusServiceEnum.ReadHoldingRegisters)
            {
                var readHoldingRegisterRequest = request as ModbusReadHoldingRegistersRequest;
                if (readHoldingRegisterRequest != null)
                {
                    startAddress = readHoldingRegisterRequest.StartAddress;
                    endAddress = (ushort)(startAddress + readHoldingRegisterRequest.Quantity - 1);
                }
            }
            else if (modbusService == ModbusServiceEnum.ReadInputRegisters)
            {
                var readInputRegistersRequest = request as ModbusReadInputRegistersRequest;
                if (readInputRegistersRequest != null)
                {
                    startAddress = readInputRegistersRequest.StartAddress;
                    endAddress = (ushort)(startAddress + readInputRegistersRequest.Quantity - 1);
                }
            }
            else if (modbusService == ModbusServiceEnum.WriteSingleCoil)
            {
                var writeSingleCoilRequest = request as ModbusWriteSingleCoilRequest;
                if (writeSingleCoilRequest != null)
                {
                    startAddress = writeSingleCoilRequest.OutputAddress;
                    endAddress = startAddress;
                }
            }
            else if (modbusService == ModbusServiceEnum.WriteSingleRegister)
            {
                var writeSingleRegisterRequest = request as ModbusWriteSingleRegisterRequest;
                if (writeSingleRegisterRequest != null)
                {
                    startAddress = writeSingleRegisterRequest.OutputAddress;
                    endAddress = startAddress;
                }
            }
            else if (modbusService == ModbusServiceEnum.WriteMultipleCoils)
            {
                var writeMultipleCoilsRequest = request as ModbusWriteMultipleCoilsRequest;
                if (writeMultipleCoilsRequest != null)
                {
                    startAddress = writeMultipleCoilsRequest.OutputAddress;
                    // The coil count comes from the collection of values being written, not from a
                    // quantity field.
                    endAddress = (ushort)(startAddress + writeMultipleCoilsRequest.MultipleCoilValues.Count - 1);
                }
            }
            else if (modbusService == ModbusServiceEnum.WriteMultipleRegisters)
            {
                var writeMultipleRegistersRequest = request as ModbusWriteMultipleRegistersRequest;
                if (writeMultipleRegistersRequest != null)
                {
                    startAddress = writeMultipleRegistersRequest.OutputAddress;
                    // The register count comes from the length of the written value array, so
                    // output address 40 with three values gives 40 to 42.
                    endAddress = (ushort)(startAddress + writeMultipleRegistersRequest.RegisterValues.Length - 1);
                }
            }
            else if (modbusService == ModbusServiceEnum.MaskWriteRegister)
            {
                var maskWriteRegisterRequest = request as ModbusMaskWriteRegisterRequest;
                if (maskWriteRegisterRequest != null)
                {
                    startAddress = maskWriteRegisterRequest.ReferenceAddress;
                    endAddress = startAddress;
                }
            }
            else
            {
                throw new FdtOperationFailedException(string.Format("Don't support Modbus Service: {0}", modbusService.ToString()));
            }
            return new ModbusAddressRange(startAddress, endAddress);
        }

        /// <summary>
        /// Returns a new list of mappings of the matching data area whose Address lies between
        /// StartAddress and EndAddress inclusive. Only a mapping's start address is compared, so a
        /// multi-register mapping that begins before the range is not selected even if it extends
        /// into it. An empty list means no parameter gets the error.
        /// </summary>
        private IEnumerable<ModbusParameterMappingBase> FindCorrespondingParameterMappings(ModbusServiceEnum modbusService, ModbusAddressRange modbusAddressRange, IEnumerable<ModbusParameterMappingBase> parameterMappings)
        {
            var result = new List<ModbusParameterMappingBase>();
            foreach (ModbusParameterMappingBase parameterMapping in parameterMappings)
            {
                if (IsTargetParameterMapping(parameterMapping, modbusService))
                {
                    if (parameterMapping.Address >= modbusAddressRange.StartAddress && parameterMapping.Address <= modbusAddressRange.EndAddress)
                    {
                        result.Add(parameterMapping);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Maps each supported service to the mapping type of its data area. The is tests also
        /// accept subclasses, so any class derived from the listed types qualifies. Mask write
        /// counts as a holding-register service, and any other service reaches the throw after the
        /// switch.
        /// </summary>
        private bool IsTargetParameterMapping(ModbusParameterMappingBase parameterMapping, ModbusServiceEnum modbusService)
        {
            switch (modbusService)
            {
                case ModbusServiceEnum.ReadCoils:
                case ModbusServiceEnum.WriteSingleCoil:
                case ModbusServiceEnum.WriteMultipleCoils:
                    {
                        if (parameterMapping is CoilParameterMapping)
                        {
                            return true;
                        }
                        return false;
                    }
                case ModbusServiceEnum.ReadDiscreteInputs:
                    {
                        if (parameterMapping is DiscreteInputParameterMapping)
                        {
                            return true;
                        }
                        return false;
                    }
                case ModbusServiceEnum.ReadHoldingRegisters:
                case ModbusServiceEnum.WriteSingleRegister:
                case ModbusServiceEnum.WriteMultipleRegisters:
                case ModbusServiceEnum.MaskWriteRegister:
                    {
                        if (parameterMapping is HoldingRegisterParameterMappingBase)
                        {
                            return true;
                        }
                        return false;
                    }
                case ModbusServiceEnum.ReadInputRegisters:
                    {
                        if (parameterMapping is InputRegisterParameterMappingBase)
                        {
                            return true;
                        }
                        return false;
                    }
            }

            throw new FdtOperationFailedException(string.Format("Don't support Modbus Service: {0}", modbusService.ToString()));
        }

        /// <summary>
        /// Builds four lines: the ModbusServiceError text, the service code, the exception code and
        /// then the ReferToModbusSpecification text. AppendLine separates them with
        /// Environment.NewLine, and no line break follows the last one.
        /// </summary>
        private string FormatErrorMessage(ModbusExceptionResponse exceptionResponse)
        {
            var errorMessageBuilder = new StringBuilder();
            errorMessageBuilder.AppendLine(TextResources.ModbusServiceError);
            errorMessageBuilder.AppendLine(TextResources.ModbusServiceCode + exceptionResponse.ModbusService);
            errorMessageBuilder.AppendLine(TextResources.ModbusErrorCode + exceptionResponse.ModbusExceptionCode);
            errorMessageBuilder.Append(TextResources.ReferToModbusSpecification);

            return errorMessageBuilder.ToString();
        }
    }
}
