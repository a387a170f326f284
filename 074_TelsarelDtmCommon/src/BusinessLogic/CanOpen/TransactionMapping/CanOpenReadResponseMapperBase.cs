/*
 * Maps a CANopen SDO upload response back onto device parameters, as one link in a chain of
 * response mappers. Any response that is not a CANopen response is passed to the next mapper. For
 * a CANopen response, the mapper finds the request with the same Id, selects the mappings whose
 * index and subindex match that request and that the subclass accepts, and then either marks them
 * with the communication error or hands the response data to the subclass's MapToParameter. The
 * bus mapping job decides which mappings may be written and is told of each error, so it can
 * update the parameters influenced by it.
 */
using System;
using System.Collections.Generic;
using Fdt;
using Cynorix.Communication;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using Telsarel.CANopen.DataTypes.Communication;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen.ParameterMapping;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.TransactionMapping
{
    internal abstract class CanOpenReadResponseMapperBase : ICanOpenTransactionResponseMapper
    {
        private readonly CanOpenBusMappingJob _canOpenBusMappingJob;
        private readonly ICanOpenTransactionResponseMapper _nextMapper;

        protected CanOpenReadResponseMapperBase(
            CanOpenBusMappingJob canOpenBusMappingJob,
            ICanOpenTransactionResponseMapper nextMapper)
        {
            if (canOpenBusMappingJob == null)
            {
                throw new ArgumentNullException("canOpenBusMappingJob");
            }

            _canOpenBusMappingJob = canOpenBusMappingJob;
            _nextMapper = nextMapper;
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

            // A CANopen response stops here even when nothing matches it; only other response
            // types reach the next mapper, and if there is no next mapper they are dropped.
            if (IsTargetResponse(response))
            {
                var commErrorInformation = response.ErrorInformation;
                // FindCorrespondingRequest throws if no request has this Id, so null here means
                // the request exists but is not an upload request.
                var upRegisterRequest = FindCorrespondingRequest(response.Id, requests) as CanOpenSdoUploadRequest;
                if (upRegisterRequest == null)
                {
                    // if the corresponding request is not an SDO upload request, ignore it.
                    return;
                }

                var correspondingIndex = upRegisterRequest.Index;
                var correspondingSubIndex = upRegisterRequest.SubIndex;
                var correspondingParameterMappings = FindCorrespondingParameterMappings(
                    correspondingIndex,
                    correspondingSubIndex,
                    parameterMappings);
                // An error response maps no data: each mappable matching parameter is marked
                // insecure with the error text, or with a generic message when the descriptor is
                // null.
                if (commErrorInformation != null)
                {
                    foreach (var correspondingParameterMapping in correspondingParameterMappings)
                    {
                        if (_canOpenBusMappingJob.CanBeMapped(correspondingParameterMapping))
                        {
                            var errorTest = commErrorInformation.ErrorDescriptor ?? "Communication Error.";
                            correspondingParameterMapping.SetErrorInfo(errorTest, parameterAccess);
                            _canOpenBusMappingJob.UpdateInfluencedParametersState(
                                correspondingParameterMapping.ParameterId, errorTest);
                        }
                    }

                    return;
                }

                // A CANopen response that is not an upload response carries no SdoData, so it is
                // ignored and no parameters are marked.
                var resp = response as CanOpenSdoUploadResponse;
                if (resp == null)
                {
                    return;
                }

                var responseData = resp.SdoData;
                foreach (var correspondingParameterMapping in correspondingParameterMappings)
                {
                    if (_canOpenBusMappingJob.CanBeMapped(correspondingParameterMapping))
                    {
                        // An exception from one mapping is caught so that the remaining mappings
                        // are still processed; that parameter gets the internal-error text
                        // instead.
                        try
                        {
                            MapToParameter(
                                responseData,
                                correspondingIndex,
                                correspondingParameterMapping,
                                parameterAccess);
                        }
                        catch (Exception)
                        {
                            correspondingParameterMapping.SetErrorInfo("Internal Error.", parameterAccess);
                            _canOpenBusMappingJob.UpdateInfluencedParametersState(
                                correspondingParameterMapping.ParameterId, "Internal Error.");
                        }
                    }
                }
            }
            else if (_nextMapper != null)
            {
                _nextMapper.MapToParameters(response, requests, parameterMappings, parameterAccess);
            }
        }

        protected static TransactionRequest FindCorrespondingRequest(
            string transactionId,
            IEnumerable<TransactionRequest> requests)
        {
            // Returns the first request whose Id matches, so duplicate Ids resolve to the earliest
            // one in the list.
            foreach (var tReq in requests)
            {
                if (tReq.Id == transactionId)
                {
                    return tReq;
                }
            }

            throw new FdtOperationFailedException("Can not find corresponding transaction request.");
        }

        protected IEnumerable<CanOpenParameterMappingBase> FindCorrespondingParameterMappings(
            uint index,
            byte subIndex,
            IEnumerable<CanOpenParameterMappingBase> parameterMappings)
        {
            var mappingsForRequest = new List<CanOpenParameterMappingBase>();
            foreach (var parameterMapping in parameterMappings)
            {
                if (IsTargetParameterMapping(parameterMapping) == false)
                {
                    continue;
                }

                // Several mappings can share one index and subindex, and all of them are returned.
                if (parameterMapping.Index == index && parameterMapping.SubIndex == subIndex)
                {
                    mappingsForRequest.Add(parameterMapping);
                }
            }

            return mappingsForRequest;
        }

        /// <summary>
        /// Lets a subclass limit which mappings it handles before the index and subindex are
        /// compared.
        /// </summary>
        protected abstract bool IsTargetParameterMapping(CanOpenParameterMappingBase parameterMapping);

        /// <summary>
        /// Receives the whole response data and writes it into the parameter of the given mapping;
        /// MapToParameters turns any exception thrown here into an internal error.
        /// </summary>
        protected abstract void MapToParameter(
            byte[] rawData,
            int startAddress,
            CanOpenParameterMappingBase parameterMapping,
            IParameterAccess parameterAccess);

        private static bool IsTargetResponse(TransactionResponse response)
        {
            // Check if it is a Canopen response.
            return response is CanOpenTransactionResponse;
        }
    }
}
