/*
 * Turns parameter read and write requests into CANopen SDO transaction requests in up to two
 * rounds, and maps the responses back into the working copy. On the first call to
 * CreateTransactionRequests the job gathers the parameters that the write requests depend on. If
 * there are any, it returns upload requests for them and waits for MapTransactionResponses, during
 * which a failed read marks the dependent write parameters insecure and bars them from writing.
 * The next call, or the first one when nothing needs pre-reading, returns downloads for the
 * remaining writes followed by uploads for all reads. The caller must alternate create and map
 * calls while NeedMoreTransactions is true.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using BusinessLogic.CanOpen.ParameterMapping;
    using BusinessLogic.CanOpen.TransactionCreation;
    using BusinessLogic.CanOpen.TransactionMapping;
    using Fdt;
    using Cynorix.Communication;
    using SydaRio.DtmManager.Communication;
    using SydaRio.DtmManager.Parameter.Model.Parameters.Common;
    using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
    using SydaRio.DtmManager.Parameter.Types.Online;

    internal class CanOpenBusMappingJob : BusMappingJobBase
    {
        /// <summary>
        /// Holds write parameter IDs that may not be downloaded because a pre-read they depend on
        /// failed; only UpdateInfluencedParametersState adds to it.
        /// </summary>
        private readonly List<string> _parametersCanNotBeWritten;
        /// <summary>
        /// Maps each write parameter ID to the IDs it needs pre-read; it is filled once, by
        /// GetPrereadParameters.
        /// </summary>
        private readonly Dictionary<string, IEnumerable<string>> _writeAndPrereadMapping;

        /// <summary>
        /// Is 0 before any round, 50 after a pre-read round is returned, and 100 after the final
        /// round is returned.
        /// </summary>
        private int _percentTransactionsCreation;
        /// <summary>
        /// Ensures pre-read collection runs only once per job, so the dictionary Add calls in
        /// GetPrereadParameters are never repeated.
        /// </summary>
        private bool _prereadRequestsChecked;
        /// <summary>
        /// Is true from the return of the pre-read requests until the final round starts; it
        /// switches the rules used by CanBeMapped and UpdateInfluencedParametersState.
        /// </summary>
        private bool _processingPrereadRequests;
        /// <summary>
        /// Starts true so the first call is allowed, and turns false once the final round is built,
        /// or after pre-read mapping if nothing is left to do.
        /// </summary>
        private bool _needMoreTransactions = true;

        public CanOpenBusMappingJob(ReadOnlyCollection<ParameterReadRequest> parameterReadRequests, ReadOnlyCollection<ParameterWriteRequest> parameterWriteRequests, IWorkingCopy workingCopy, CanOpenBusMappingConfiguration busMappingConfiguration)
            : base(parameterReadRequests, parameterWriteRequests, workingCopy)
        {
            this.BusMappingConfig = busMappingConfiguration;
            this._parametersCanNotBeWritten = new List<string>();
            this._writeAndPrereadMapping = new Dictionary<string, IEnumerable<string>>();
        }

        public override bool NeedMoreTransactions
        {
            get
            {
                return this._needMoreTransactions;
            }
        }

        public override int PercentTransactionsCreation
        {
            get
            {
                return this._percentTransactionsCreation;
            }
        }

        public CanOpenBusMappingConfiguration BusMappingConfig { get; set; }

        public override FdtList<TransactionRequest> CreateTransactionRequests()
        {
            // A call after the final round has been returned, or after pre-read mapping found
            // nothing left, ends here.
            if (!this._needMoreTransactions)
            {
                throw new FdtOperationFailedException("No more transactions are needed.");
            }

            var transactionCreator = CanOpenBusMappingSettings.CreateCanOpenTransactionCreator(this);

            if (!this._prereadRequestsChecked)
            {
                this._prereadRequestsChecked = true;

                var prereadParameter = this.GetPrereadParameters(this.WriteRequests);
                // Returns early with _needMoreTransactions still true, so the caller maps these
                // responses and then calls again for the final round.
                if (prereadParameter.Count > 0)
                {
                    this._processingPrereadRequests = true;
                    var transactionRequests = this.CreatePrereadTransactionRequests(transactionCreator, prereadParameter);
                    this._percentTransactionsCreation = 50;
                    return transactionRequests;
                }
            }

            // Clearing the pre-read flag before building means responses to this round are
            // filtered by the barred-write rule in CanBeMapped, not the pre-read rule.
            this._needMoreTransactions = false;
            this._processingPrereadRequests = false;
            var normalTransactions = this.CreateNormalTransactionRequests(transactionCreator);
            this._percentTransactionsCreation = 100;
            return normalTransactions;
        }

        public override void MapTransactionResponses(FdtList<TransactionResponse> results, FdtList<TransactionRequest> requests)
        {
            if (results == null)
            {
                throw new ArgumentNullException("results");
            }

            if (requests == null)
            {
                throw new ArgumentNullException("requests");
            }

            var mapper = CanOpenBusMappingSettings.CreateCanOpenTransactionMapper(this);
            // Each response is passed together with the whole request list and all configured
            // mappings; matching a response to its request is left to the mapper.
            foreach (var response in results)
            {
                mapper.MapToParameters(response, requests, this.BusMappingConfig.Mappings, this.WorkingCopy.ParameterAccess);
            }

            // After the final round the flag is already false, so NeedMoreTransactions stays
            // false; after a pre-read round it is recomputed, and false means the caller stops
            // without a final round.
            if (this._processingPrereadRequests)
            {
                this._needMoreTransactions = this.IsMoreTransactionNeeded();
            }
        }

        internal bool CanBeMapped(CanOpenParameterMappingBase parameterMapping)
        {
            // During pre-read, values of parameters that are themselves being written are not
            // mapped; in the final round, only parameters barred from writing are skipped.
            if (this._processingPrereadRequests)
            {
                return !this.IsParameterToWrite(parameterMapping.ParameterId);
            }

            return !this.IsParameterCanNotBeWritten(parameterMapping.ParameterId);
        }
        
        internal void UpdateInfluencedParametersState(string parameterFailedToRead, string errorInfo)
        {
            // Failures outside the pre-read round are ignored, and so are failures of a parameter
            // that is itself a write target.
            if (!this._processingPrereadRequests || this.IsParameterToWrite(parameterFailedToRead))
            {
                return;
            }

            foreach (var kvp in this._writeAndPrereadMapping)
            {
                // A write parameter that is already barred is skipped, so it is not marked
                // insecure a second time.
                if (this._parametersCanNotBeWritten.Exists(item => item == kvp.Key))
                {
                    continue;
                }

                foreach (var parameterId in kvp.Value)
                {
                    // For example, if write A lists pre-read B and reading B fails with error E,
                    // then A is flagged insecure with E and barred, and
                    // GetPerformableWriteRequests later leaves it out.
                    if (parameterId == parameterFailedToRead)
                    {
                        this.SetParameterToInsecure(kvp.Key, errorInfo);
                        this._parametersCanNotBeWritten.Add(kvp.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Appends only IDs not already present and keeps first-seen order; for example, [B] merged
        /// with [B, C] gives [B, C].
        /// </summary>
        private static void SaveIntoPrereadParameterList(List<string> prereadParameterList, IEnumerable<string> prereadParameters)
        {
            foreach (string prereadParameter in prereadParameters)
            {
                if (!prereadParameterList.Exists(item => item == prereadParameter))
                {
                    prereadParameterList.Add(prereadParameter);
                }
            }
        }

        private bool IsParameterToWrite(string parameterId)
        {
            return this.WriteRequests.Any(writeRequest => writeRequest.ParameterId == parameterId);
        }

        private bool IsParameterCanNotBeWritten(string parameterId)
        {
            return this._parametersCanNotBeWritten.Exists(item => item == parameterId);
        }

        /// <summary>
        /// Return a list of parameter identifier of mappings which need pre-read.
        /// </summary>
        /// <param name="parameterWriteRequests">The parameter write request type is ParameterWriteRequest enum list.</param>
        /// <returns>The parameter identifier of mappings which need pre-read.</returns>
        private List<string> GetPrereadParameters(IEnumerable<ParameterWriteRequest> parameterWriteRequests)
        {
            List<string> prereadParameterList = new List<string>();
            foreach (ParameterWriteRequest writeRequest in parameterWriteRequests)
            {
                List<string> prereadParameters = new List<string>();
                SaveIntoPrereadParameterList(prereadParameterList, prereadParameters);
                // Dictionary.Add throws ArgumentException if two write requests share a
                // ParameterId.
                this._writeAndPrereadMapping.Add(writeRequest.ParameterId, prereadParameters);
            }

            return prereadParameterList;
        }

        private CanOpenParameterMappingBase GetCorrespondingParameterMapping(string parameterId)
        {
            // Returns the first mapping with a matching ID, or null when none matches.
            return this.BusMappingConfig.Mappings.FirstOrDefault(it => it.ParameterId == parameterId);
        }

        

        private FdtList<TransactionRequest> CreatePrereadTransactionRequests(ICanOpenTransactionCreator transactionCreator, IEnumerable<string> prereadParameters)
        {
            FdtList<TransactionRequest> transactionRequests = new FdtList<TransactionRequest>();

            // Uses the string overload, so pre-read IDs with no configured mapping are dropped
            // rather than raising an error.
            var parameterMapping = this.GetCorrespondingParameterMappings(prereadParameters);
            transactionRequests.AddRange(transactionCreator.CreateSdoUploadRequests(parameterMapping));

            return transactionRequests;
        }

        private ReadOnlyCollection<CanOpenParameterMappingBase> GetCorrespondingParameterMappings(IEnumerable<string> parameterIds)
        {
            return parameterIds.Select(this.GetCorrespondingParameterMapping)
                .Where(mapping => mapping != null).ToList().AsReadOnly();
        }

        private IEnumerable<CanOpenParameterMappingBase> GetCorrespondingParameterMappings(IEnumerable<ParameterRequest> parameterRequests)
        {
            List<CanOpenParameterMappingBase> result = new List<CanOpenParameterMappingBase>();
            foreach (var parameterRequest in parameterRequests)
            {
                // Unlike the string overload, a request whose ID has no configured mapping aborts
                // the whole round with an exception.
                var mapping = this.BusMappingConfig.Mappings.FirstOrDefault(it => it.ParameterId == parameterRequest.ParameterId);
                if (mapping != null)
                {
                    result.Add(mapping);
                }
                else
                {
                    throw new FdtOperationFailedException(String.Format(CultureInfo.CurrentCulture, "Can not find corresponding parameter mapping, parameter identifier = {0}.", parameterRequest.ParameterId));
                }
            }

            return result;
        }
        private FdtList<TransactionRequest> CreateNormalTransactionRequests(ICanOpenTransactionCreator transactionCreator)
        {
            var transactionRequests = new FdtList<TransactionRequest>();

            // Download requests are added to the list before upload requests.
            if (this.WriteRequests.Count > 0)
            {
                IEnumerable<ParameterRequest> performableWriteRequests = this.GetPerformableWriteRequests(this.WriteRequests);
                // The classifier's SdoParameterMappings are used for the download requests, and
                // the values to write are taken from the working copy's parameter access.
                var mappingClassifier = new BusinessLogic.CanOpen.TransactionCreation.CanOpenParameterMappingClassifier(this.GetCorrespondingParameterMappings(performableWriteRequests));

                transactionRequests.AddRange(transactionCreator.CreateSdoDownloadRequests(mappingClassifier.SdoParameterMappings, this.WorkingCopy.ParameterAccess));
            }

            if (this.ReadRequests.Count > 0)
            {
                var mappingClassifier = new BusinessLogic.CanOpen.TransactionCreation.CanOpenParameterMappingClassifier(this.GetCorrespondingParameterMappings(this.ReadRequests));

                transactionRequests.AddRange(transactionCreator.CreateSdoUploadRequests(mappingClassifier.SdoParameterMappings));
            }

            return transactionRequests;
        }

        private IEnumerable<ParameterRequest> GetPerformableWriteRequests(IEnumerable<ParameterWriteRequest> writeRequests)
        {
            // Drops writes barred during pre-read; ToList makes the result fixed when it is built
            // rather than re-filtered each time it is enumerated.
            return (from writeRequest in writeRequests
                    where !this._parametersCanNotBeWritten.Exists(item => item == writeRequest.ParameterId)
                    select writeRequest).Cast<ParameterRequest>().ToList();
        }

        /// <summary>
        /// Return whether there are more transactions needed.
        /// </summary>
        /// <returns>True if there are more transactions needed, False otherwise.</returns>
        private bool IsMoreTransactionNeeded()
        {
            // Any read request still calls for the final round; otherwise, with writes A and B
            // where only A is barred, B returns true, and with both barred the result is false.
            if (this.ReadRequests.Any())
            {
                return true;
            }

            foreach (ParameterWriteRequest writeRequest in this.WriteRequests)
            {
                if (this._parametersCanNotBeWritten.All(parameterCanNotBeWritten => writeRequest.ParameterId != parameterCanNotBeWritten))
                {
                    return true;
                }
            }

            return false;
        }

        private void SetParameterToInsecure(string parameterId, string errorInfo)
        {
            // A parameter that is not an OnlineParameter, or is not found, is left unchanged.
            var onlineParameter = this.WorkingCopy.ParameterAccess.GetParameter(parameterId) as OnlineParameter;
            if (onlineParameter != null)
            {
                onlineParameter.IsInsecure = true;
                onlineParameter.ErrorInfo = errorInfo;
            }
        }
    }
}
