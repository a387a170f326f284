/*
 * Maps Modbus read responses into parameters as a chain: each mapper handles only responses of its
 * own response type and hands any other response to the next mapper. For a handled response it
 * finds the sent request with the same id and derives the address range that request covered. It
 * then selects the mappings of its own kind whose address lies in that range. With no
 * communication error each mappable selected mapping gets its value from the response data; with
 * an error each gets the error text. The bus mapping job decides which mappings may be mapped and
 * is told the parameter id and text for each error.
 */
using System;
using System.Collections.Generic;
using Fdt;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

namespace SydaRio.DtmManager.Communication.Modbus.TransactionMapping.ReadResponseMapping
{
    /// <summary>
    /// TResponseDataType is the raw payload shape (a bit array for IO, registers for register
    /// reads); TResponseType selects which responses this link handles.
    /// </summary>
    internal abstract class ModbusReadResponseMapperBase<TResponseDataType, TResponseType> : IModbusTransactionResponseMapper
        where TResponseDataType : class
        where TResponseType : ModbusTransactionResponse
    {
        /// <summary>
        /// Asked per mapping whether it may be mapped, and given the parameter id and error text
        /// whenever a mapping gets an error.
        /// </summary>
        private readonly ModbusBusMappingJob _modbusBusMappingJob;
        /// <summary>
        /// Next link in the chain; may be null, and then a response of another type is ignored.
        /// </summary>
        private readonly IModbusTransactionResponseMapper _nextMapper;

        /// <summary>
        /// Subclasses cast the response to their own type and wrap its id and raw data.
        /// </summary>
        protected abstract ModbusReadResponseData<TResponseDataType> GetResponseData(TransactionResponse response);
        /// <summary>
        /// Gives the inclusive first and last address the request asked for.
        /// </summary>
        protected abstract ModbusAddressRange GetAddressRange(TransactionRequest request);
        protected abstract bool IsTargetParameterMapping(ModbusParameterMappingBase parameterMapping);
        /// <summary>
        /// Writes one mapping's value; startAddress is the request's first address, used to find
        /// the mapping's place in rawData.
        /// </summary>
        protected abstract void MapToParameter(TResponseDataType rawData, int startAddress, ModbusParameterMappingBase parameterMapping, IParameterAccess parameterAccess);

        protected ModbusReadResponseMapperBase(ModbusBusMappingJob modbusBusMappingJob, IModbusTransactionResponseMapper nextMapper)
        {
            if(modbusBusMappingJob == null)
            {
                throw new ArgumentNullException("modbusBusMappingJob");
            }

            _modbusBusMappingJob = modbusBusMappingJob;
            _nextMapper = nextMapper;
        }

        /// <summary>
        /// All four arguments are checked for null before the response type is looked at, so every
        /// link in the chain rejects null input the same way.
        /// </summary>
        public void MapToParameters(TransactionResponse response, IEnumerable<TransactionRequest> requests, IEnumerable<ModbusParameterMappingBase> parameterMappings, IParameterAccess parameterAccess)
        {
            if(response == null)
            {
                throw new ArgumentNullException("response");
            }

            if(requests == null)
            {
                throw new ArgumentNullException("requests");
            }            

            if(parameterMappings == null)
            {
                throw new ArgumentNullException("parameterMappings");
            }

            if(parameterAccess == null)
            {
                throw new ArgumentNullException("parameterAccess");
            }

            // Only a response of this link's type is handled here; others go down the chain
            // unchanged.
            if (IsTargetResponse(response))
            {
                var communicationError = response.ErrorInformation;
                // Throws FdtOperationFailedException when no sent request has this id; that
                // exception is not caught here, so the whole call ends.
                var request = FindCorrespondingRequest(response.Id, requests);
                var modbusAddressRange = GetAddressRange(request);
                // The mappings are selected before the error check so that both branches act on
                // the same set.
                var targetMappings = FindCorrespondingParameterMappings(modbusAddressRange, parameterMappings);

                if(communicationError == null)
                {
                    var readResponseData = GetResponseData(response);

                    foreach (var targetMapping in targetMappings)
                    {
                        // A mapping the job refuses gets neither a value nor an error text.
                        if(_modbusBusMappingJob.CanBeMapped(targetMapping) == false)
                        {
                            continue;
                        }
                        
                        // A failure in one mapping is caught so the remaining mappings of the same
                        // response are still mapped; that parameter gets a generic internal-error
                        // text instead.
                        try
                        {
                            MapToParameter(readResponseData.ResponseData, modbusAddressRange.StartAddress, targetMapping, parameterAccess);
                        }
                        catch (Exception)
                        {
                            targetMapping.SetErrorInfo("Internal Error.", parameterAccess);
                            _modbusBusMappingJob.UpdateInfluencedParametersState(targetMapping.ParameterId, "Internal Error.");
                        }
                    }
                }
                else
                {
                    foreach (var targetMapping in targetMappings)
                    {
                        if(_modbusBusMappingJob.CanBeMapped(targetMapping) == false)
                        {
                            continue;
                        }

                        // Uses the error descriptor when present, otherwise a generic
                        // communication-error text, and the same text goes to the parameter and to
                        // the job.
                        var errorDescriptor = communicationError.ErrorDescriptor ?? "Communication Error.";
                        targetMapping.SetErrorInfo(errorDescriptor, parameterAccess);
                        _modbusBusMappingJob.UpdateInfluencedParametersState(targetMapping.ParameterId, errorDescriptor);
                    }
                }
            }
            else if(_nextMapper != null)
            {
                // Same arguments are passed on, so the next link repeats the null checks and its
                // own type test.
                _nextMapper.MapToParameters(response, requests, parameterMappings, parameterAccess);
            }
        }

        /// <summary>
        /// Linear search by string equality of the id; with duplicate ids the first request in
        /// order wins.
        /// </summary>
        protected TransactionRequest FindCorrespondingRequest(string transactionId, IEnumerable<TransactionRequest> requests)
        {
            foreach (var request in requests)
            {
                if(request.Id == transactionId)
                {
                    return request;
                }
            }

            // Reached only when the sequence holds no request with the given id, including when it
            // is empty.
            throw new FdtOperationFailedException("Can't find corresponding TransactionRequest.");
        }

        /// <summary>
        /// Returns a new list in the order of the input, so an empty result simply means no values
        /// or errors are written.
        /// </summary>
        protected IEnumerable<ModbusParameterMappingBase> FindCorrespondingParameterMappings(ModbusAddressRange modbusAddressRange, IEnumerable<ModbusParameterMappingBase> parameterMappings)
        {
            var targetMappings = new List<ModbusParameterMappingBase>();

            foreach (var mapping in parameterMappings)
            {
                // Range test is inclusive at both ends and looks only at the mapping's start
                // address. Example: start 100, end 103 selects mappings at 100 and 103 but not
                // 104.
                if(IsTargetParameterMapping(mapping) && mapping.Address >= modbusAddressRange.StartAddress && mapping.Address <= modbusAddressRange.EndAddress)
                {
                    targetMappings.Add(mapping);
                }
            }

            return targetMappings;
        }

        /// <summary>
        /// The is test also accepts types derived from TResponseType.
        /// </summary>
        private bool IsTargetResponse(TransactionResponse response)
        {
            if (response is TResponseType)
            {
                return true;
            }
            return false;
        }
    }
}
