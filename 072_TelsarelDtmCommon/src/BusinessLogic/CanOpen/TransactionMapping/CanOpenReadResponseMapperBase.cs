/*
 * Maps CANopen SDO upload responses back onto parameters as one link in a chain of response
 * mappers. MapToParameters handles any CanOpenTransactionResponse and forwards every other
 * response to the next mapper, if there is one. For a handled response it finds the request by Id
 * and selects the mappings that match that request's index and sub-index and that the subclass
 * accepts. It then writes either the data or an error text into each mapping the bus mapping job
 * allows. Subclasses decide which mappings they own and how raw bytes become a parameter value.
 */
using System;
using System.Collections.Generic;
using Cynorix.Communication;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using Telsarel.CANopen.DataTypes.Communication;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen.ParameterMapping;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.TransactionMapping
{
    internal abstract class CanOpenReadResponseMapperBase : ICanOpenTransactionResponseMapper
    {
        private readonly CanOpenBusMappingJob _canOpenBusMappingJob;
        /// <summary>
        /// May be null; responses this mapper does not handle are then dropped.
        /// </summary>
        private readonly ICanOpenTransactionResponseMapper _nextMapper;

        protected CanOpenReadResponseMapperBase(CanOpenBusMappingJob canOpenBusMappingJob, ICanOpenTransactionResponseMapper nextMapper)
        {
            if (canOpenBusMappingJob == null)
            {
                throw new ArgumentNullException("canOpenBusMappingJob");
            }

            this._canOpenBusMappingJob = canOpenBusMappingJob;
            this._nextMapper = nextMapper;
        }

        public void MapToParameters(
            TransactionResponse response,
            IEnumerable<TransactionRequest> requests,
            IEnumerable<CanOpenParameterMappingBase> parameterMappings,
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

            if (IsTargetResponse(response))
            {
                var errorInformation = response.ErrorInformation;
                // FindCorrespondingRequest throws when no request has the response's Id. A match
                // that is not an upload request, such as a download, ends the method without
                // mapping.
                var request = FindCorrespondingRequest(response.Id, requests) as CanOpenSdoUploadRequest;

                if (request == null)
                {
                    return;
                }

                var index = request.Index;
                var subIndex = request.SubIndex;
                var correspondingParameterMappings = FindCorrespondingParameterMappings(index, subIndex, parameterMappings);

                // The error information decides the path: with none, data is mapped; otherwise
                // every matching mapping gets the error text.
                if (errorInformation == null)
                {
                    var sdoResponse = response as CanOpenSdoUploadResponse;
                    // A response with no error that is not an upload response carries no data to
                    // map, so nothing is written.
                    if (sdoResponse == null)
                    {
                        return;
                    }

                    var rawData = sdoResponse.SdoData;

                    foreach (var parameterMapping in correspondingParameterMappings)
                    {
                        if (!_canOpenBusMappingJob.CanBeMapped(parameterMapping))
                        {
                            continue;
                        }

                        // The catch is per mapping, so one failing conversion marks only that
                        // parameter with Internal Error. and the remaining mappings are still
                        // processed.
                        try
                        {
                            MapToParameter(rawData, index, parameterMapping, parameterAccess);
                        }
                        catch (Exception)
                        {
                            parameterMapping.SetErrorInfo("Internal Error.", parameterAccess);
                            this._canOpenBusMappingJob.UpdateInfluencedParametersState(parameterMapping.ParameterId, "Internal Error.");
                        }
                    }
                }
                else
                {
                    foreach (var parameterMapping in correspondingParameterMappings)
                    {
                        if (!_canOpenBusMappingJob.CanBeMapped(parameterMapping))
                        {
                            continue;
                        }

                        // A missing error descriptor falls back to the generic text Communication
                        // Error.
                        var errorDescription = errorInformation.ErrorDescriptor ?? "Communication Error.";
                        parameterMapping.SetErrorInfo(errorDescription, parameterAccess);
                        _canOpenBusMappingJob.UpdateInfluencedParametersState(parameterMapping.ParameterId, errorDescription);
                    }
                }
            }
            else
            {
                if (_nextMapper != null)
                {
                    _nextMapper.MapToParameters(response, requests, parameterMappings, parameterAccess);
                }
            }
        }

        protected abstract bool IsTargetParameterMapping(CanOpenParameterMappingBase parameterMapping);

        protected abstract void MapToParameter(byte[] rawData, int startAddress, CanOpenParameterMappingBase parameterMapping, IParameterAccess parameterAccess);

        protected static TransactionRequest FindCorrespondingRequest(string transactionId, IEnumerable<TransactionRequest> requests)
        {
            foreach (var request in requests)
            {
                if (request.Id == transactionId)
                {
                    return request;
                }
            }

            // Ids are compared with string equality, and the first match wins.
            throw new Fdt.FdtOperationFailedException("Can not find corresponding transaction request.");
        }

        protected IEnumerable<CanOpenParameterMappingBase> FindCorrespondingParameterMappings(
            uint index,
            byte subIndex,
            IEnumerable<CanOpenParameterMappingBase> parameterMappings)
        {
            var correspondingMappings = new List<CanOpenParameterMappingBase>();

            foreach (var mapping in parameterMappings)
            {
                // Several mappings can share one index and sub-index; all of them are returned.
                if (IsTargetParameterMapping(mapping) && mapping.Index == index && mapping.SubIndex == subIndex)
                {
                    correspondingMappings.Add(mapping);
                }
            }

            return correspondingMappings;
        }

        private static bool IsTargetResponse(TransactionResponse response)
        {
            // Upload and download responses both pass this type test; the upload-request check in
            // MapToParameters separates them.
            return response is CanOpenTransactionResponse;
        }
    }
}
