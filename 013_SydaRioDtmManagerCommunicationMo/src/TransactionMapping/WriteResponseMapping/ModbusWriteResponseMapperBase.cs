/*
 * Shared base for the mappers that handle write responses. Each concrete subclass is bound to one
 * response type and supplies two things: the address range taken from its request, and the mapping
 * type it accepts. When a response of that type arrives, the matching request is looked up by Id.
 * Every mapping of the right type inside the request's range then gets the response's error text,
 * but only if the response carries error information. Responses of any other type are forwarded to
 * the next mapper in the chain, if there is one.
 */
namespace SydaRio.DtmManager.Communication.Modbus.TransactionMapping.WriteResponseMapping
{
    using System;
    using System.Collections.Generic;
    using Fdt;
    using Cynorix.Communication;
    using Cynorix.Communication.Modbus;
    using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;
    using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

    /// <summary>
    /// TResponseType is the single response type this link handles. IsTargetResponse compares
    /// against it with an is test, so derived response types also match.
    /// </summary>
    internal abstract class ModbusWriteResponseMapperBase<TResponseType> : IModbusTransactionResponseMapper
        where TResponseType : ModbusTransactionResponse
    {
        #region Fields

        /// <summary>
        /// Only null-checked here; the write path below does not consult it.
        /// </summary>
        private readonly ModbusBusMappingJob _modbusBusMappingJob;
        private readonly IModbusTransactionResponseMapper _nextMapper;

        #endregion

        protected ModbusWriteResponseMapperBase(
            ModbusBusMappingJob modbusBusMappingJob, IModbusTransactionResponseMapper nextMapper)
        {
            if (modbusBusMappingJob == null)
            {
                throw new ArgumentNullException("modbusBusMappingJob");
            }

            this._modbusBusMappingJob = modbusBusMappingJob;
            this._nextMapper = nextMapper;
        }

        public void MapToParameters(
            TransactionResponse response,
            IEnumerable<Cynorix.Communication.TransactionRequest> requests,
            IEnumerable<ModbusParameterMappingBase> parameterMappings,
            IParameterAccess parameterAccess)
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

            // Dispatch depends only on the runtime type of the response. A non-matching response
            // is forwarded, and is dropped if no next mapper is set.
            if (this.IsTargetResponse(response))
            {
                // A successful write leaves ErrorInformation null, and in that case no mapping is
                // changed. The request lookup and range calculation still run, so a missing
                // request still throws.
                CommunicationError errorInformation = response.ErrorInformation;

                Cynorix.Communication.TransactionRequest correspondingRequest =
                    this.FindCorrespondingRequest(response.Id, requests);

                // Subclass hook. Each subclass throws ArgumentException if the matched request is
                // not the type it expects.
                ModbusAddressRange addressRange = this.GetAddressRange(correspondingRequest);

                foreach (ModbusParameterMappingBase parameterMapping in
                         this.FindCorrespondingParameterMappings(addressRange, parameterMappings))
                {
                    if (errorInformation != null)
                    {
                        // If the error has no descriptor, the fixed text "Communication Error." is
                        // used, so the mapping is always given some message.
                        string errInfo = errorInformation.ErrorDescriptor ?? "Communication Error.";
                        parameterMapping.SetErrorInfo(errInfo, parameterAccess);
                    }
                }
            }
            else if (this._nextMapper != null)
            {
                this._nextMapper.MapToParameters(response, requests, parameterMappings, parameterAccess);
            }
        }

        /// <summary>
        /// Returns the first request with an equal Id. It throws FdtOperationFailedException when
        /// the sequence is empty or nothing matches.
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

        /// <summary>
        /// Must return the inclusive span of addresses the request wrote, which is used to select
        /// the affected mappings.
        /// </summary>
        protected abstract ModbusAddressRange GetAddressRange(Cynorix.Communication.TransactionRequest request);

        /// <summary>
        /// Keeps mappings that the subclass accepts and whose Address lies in the range, including
        /// both ends. The input order is preserved, and the result may be empty.
        /// </summary>
        protected IEnumerable<ModbusParameterMappingBase> FindCorrespondingParameterMappings(
            ModbusAddressRange modbusAddressRange, IEnumerable<ModbusParameterMappingBase> parameterMappings)
        {
            List<ModbusParameterMappingBase> result = new List<ModbusParameterMappingBase>();

            foreach (ModbusParameterMappingBase parameterMapping in parameterMappings)
            {
                if (this.IsTargetParameterMapping(parameterMapping))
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
        /// Subclass hook restricting matches to one Modbus table, so a coil and a register at the
        /// same address are not confused.
        /// </summary>
        protected abstract bool IsTargetParameterMapping(ModbusParameterMappingBase parameterMapping);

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
