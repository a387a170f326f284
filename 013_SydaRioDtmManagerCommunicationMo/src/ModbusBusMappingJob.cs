/*
 * Turns a job's parameter read and write requests into Modbus transaction requests and maps the
 * responses back into the working copy. When the configuration reports mask-write as unsupported,
 * writing a holding-register parameter narrower than one register first needs the insecure
 * parameters at its register address. In that case the first CreateTransactionRequests call may
 * return only those pre-read requests, at 50 percent. After MapTransactionResponses,
 * NeedMoreTransactions tells whether a second call must build the normal batch. Pre-read failures
 * block the writes that depended on them, and CanBeMapped checks the same state.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fdt;
using Cynorix.Communication;

using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;
using SydaRio.DtmManager.Communication.Modbus.TransactionCreation;
using SydaRio.DtmManager.Communication.Modbus.TransactionMapping;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types.Online;

namespace SydaRio.DtmManager.Communication.Modbus
{
    /// <summary>
    /// The bus-mapping-job for Modbus protocol.
    /// </summary>
    public class ModbusBusMappingJob : BusMappingJobBase
    {
        /// <summary>
        /// Constructs a Modbus-bus-mapping-job instance.
        /// </summary>
        internal ModbusBusMappingJob(ReadOnlyCollection<ParameterReadRequest> parameterReadRequests, ReadOnlyCollection<ParameterWriteRequest> parameterWriteRequests,
            IWorkingCopy workingCopy, ModbusBusMappingConfiguration busMappingConfig)
            : base(parameterReadRequests, parameterWriteRequests, workingCopy)
        {
            if (busMappingConfig == null)
            {
                throw new System.ArgumentNullException("busMappingConfig");
            }

            _busMappingConfig = busMappingConfig;
            _writeAndPrereadMapping = new Dictionary<string, IEnumerable<string>>();
            _parametersCanNotBeWritten = new List<string>();
        }

        /// <summary>
        /// Gets the Modbus-bus-mapping-configuration for this job.
        /// </summary>
        internal ModbusBusMappingConfiguration BusMappingConfig => _busMappingConfig;

        /// <summary>
        /// Tells whether a value for this mapping may be stored. During the pre-read phase, a
        /// parameter that is itself being written is refused. Afterwards, a parameter whose write
        /// was blocked by a failed pre-read is refused. Every other parameter is accepted.
        /// </summary>
        internal bool CanBeMapped(ModbusParameterMappingBase parameterMapping)
        {
            if (_processingPrereadRequests)
            {
                if (IsParameterToWrite(parameterMapping.ParameterId))
                {
                    return false;
                }
                return true;
            }

            if (IsParameterCanNotBeWritten(parameterMapping.ParameterId))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Blocks the writes that depended on a failed pre-read. It acts only in the pre-read phase
        /// and ignores failures of parameters that are themselves being written. Example: write P1
        /// uses register 10 bits 0–3, and insecure P2 in register 10 was pre-read for it. A failed
        /// read of P2 marks P1 insecure with errorInfo and blocks P1, so
        /// GetPerformableWriteRequests leaves it out.
        /// </summary>
        internal void UpdateInfluencedParametersState(string parameterFailedToRead, string errorInfo)
        {
            if (!_processingPrereadRequests)
            {
                return;
            }

            if (IsParameterToWrite(parameterFailedToRead))
            {
                return;
            }

            foreach (KeyValuePair<string, IEnumerable<string>> kvp in _writeAndPrereadMapping)
            {
                // An already blocked write is skipped, so it keeps the errorInfo of its first
                // failure and is never added twice.
                if (_parametersCanNotBeWritten.Exists(item => item == kvp.Key))
                {
                    continue;
                }

                foreach (string parameterPreRead in kvp.Value)
                {
                    if (parameterPreRead == parameterFailedToRead)
                    {
                        SetParameterToInsecure(kvp.Key, errorInfo);
                        _parametersCanNotBeWritten.Add(kvp.Key);
                    }
                }
            }
        }

        #region private fields
        private readonly ModbusBusMappingConfiguration _busMappingConfig;
        /// <summary>
        /// Maps each write parameter ID that needed a pre-read to the IDs read for it; it is filled
        /// at most once per job.
        /// </summary>
        private readonly Dictionary<string, IEnumerable<string>> _writeAndPrereadMapping;
        /// <summary>
        /// IDs of write parameters whose pre-read failed; entries are only ever added, and these
        /// writes are left out of the normal batch.
        /// </summary>
        private readonly List<string> _parametersCanNotBeWritten;

        /// <summary>
        /// Progress is 0 before the first call, 50 after a pre-read batch and 100 after the normal
        /// batch.
        /// </summary>
        private int _percentTransactionsCreation;
        /// <summary>
        /// True from building the pre-read batch until the next call builds the normal batch;
        /// CanBeMapped, UpdateInfluencedParametersState and MapTransactionResponses branch on it.
        /// </summary>
        private bool _processingPrereadRequests;
        /// <summary>
        /// Runs the pre-read analysis at most once, so a later call never adds the same keys to
        /// _writeAndPrereadMapping again.
        /// </summary>
        private bool _prereadRequestsChecked;
        /// <summary>
        /// Starts true so the first call is allowed. It is cleared when the normal batch is built,
        /// or after the pre-reads if nothing is left to send.
        /// </summary>
        private bool _needMoreTransactions = true;
        #endregion

        #region public methods
        public override bool NeedMoreTransactions => _needMoreTransactions;

        public override int PercentTransactionsCreation => _percentTransactionsCreation;
        #endregion

        #region helper methods for CreateTransactionRequests-Member
        /// <summary>
        /// Builds one batch per call. On the first call with mask-write unsupported, any needed
        /// pre-reads are returned alone and NeedMoreTransactions stays true. Otherwise, or on the
        /// next call, the normal batch is built and the job ends. Calling again after that throws
        /// FdtOperationFailedException.
        /// </summary>
        public override FdtList<TransactionRequest> CreateTransactionRequests()
        {
            if (! _needMoreTransactions)
            {
                throw new FdtOperationFailedException("No more transactions are needed.");
            }

#region Create Transaction
            IModbusTransactionCreator transactionCreator = ModbusBusMappingFactory.CreateModbusTransactionCreator(this);
            if (PrereadRequestCheckingNeeded())
            {
                // Marked before the analysis, so the second call goes straight to the normal
                // batch.
                PrereadRequestChecked();

                List<string> prereadParameters = GetPrereadParameters(WriteRequests);
                if (prereadParameters.Count > 0)
                {
                    _processingPrereadRequests = true;
                    FdtList<TransactionRequest> prereadTransactionRequests = CreatePrereadTransactionRequests(transactionCreator, prereadParameters);
                    _percentTransactionsCreation = 50;
                    return prereadTransactionRequests;
                }
            }

            // Both flags are cleared first, so responses to this batch map in the normal phase and
            // no further call is expected.
            _needMoreTransactions = false;
            _processingPrereadRequests = false;

            FdtList<TransactionRequest> normalTransactionRequests = CreateNormalTransactionRequests(transactionCreator);
            _percentTransactionsCreation = 100;
            return normalTransactionRequests;
#endregion
        }
        #endregion Create transaction

        #region helper methods for MapTransactionResponses-Member
        /// <summary>
        /// Maps each response against the whole request list and all configured mappings into the
        /// working copy's parameter access. After a pre-read batch, NeedMoreTransactions is
        /// recomputed because blocked writes may leave nothing to send. After the normal batch it
        /// stays false.
        /// </summary>
        public override void MapTransactionResponses(FdtList<TransactionResponse> results, FdtList<TransactionRequest> requests)
        {
            if (results == null)
            {
                throw new System.ArgumentNullException("results");
            }

            if (requests == null)
            {
                throw new System.ArgumentNullException("requests");
            }

            IModbusTransactionResponseMapper responseMapper = ModbusBusMappingFactory.CreateModbusTransactionMapper(this);
            foreach (TransactionResponse response in results)
            {
                responseMapper.MapToParameters(response, requests, _busMappingConfig.Mappings, WorkingCopy.ParameterAccess);
            }

            if (_processingPrereadRequests)
            {
                _needMoreTransactions = IsMoreTransactionNeeded();
            }
        }
        #endregion

        #region helper methods
        #region Get Preread Parameters

        private bool PrereadRequestCheckingNeeded()
        {
            return (_busMappingConfig.MaskWriteNotSupport && !_prereadRequestsChecked);
        }

        private void PrereadRequestChecked()
        {
            _prereadRequestsChecked = true;
        }

        /// <summary>
        /// Returns the pre-read IDs of all write requests with duplicates removed, and records each
        /// write's own list. A write with no mapping gets a null mapping, which
        /// NeedMaskWriteFunction rejects before BitLength is read.
        /// </summary>
        private List<string> GetPrereadParameters(IEnumerable<ParameterWriteRequest> parameterWriteRequests)
        {
            List<string> prereadParameterList = new List<string>();
            if (_busMappingConfig.MaskWriteNotSupport)
            {
                foreach (ParameterWriteRequest writeRequest in parameterWriteRequests)
                {
                    List<string> prereadParameters = new List<string>();
                    ModbusParameterMappingBase mapping = GetCorrespondingParameterMapping(writeRequest.ParameterId);
                    if (NeedMaskWriteFunction(mapping))
                    {
                        prereadParameters.AddRange(GetParametersNeedToReadFirst(mapping));
                    }
                    if (prereadParameters.Count > 0)
                    {
                        SaveIntoPrereadParameterList(prereadParameterList, prereadParameters);
                        _writeAndPrereadMapping.Add(writeRequest.ParameterId, prereadParameters);
                    }
                }
            }

            return prereadParameterList;
        }

        private ModbusParameterMappingBase GetCorrespondingParameterMapping(string parameterId)
        {
            return _busMappingConfig.Mappings.FirstOrDefault(item => item.ParameterId == parameterId);
        }

        /// <summary>
        /// True only for a holding-register mapping whose BitLength is below one register, that is,
        /// a partial-register write.
        /// </summary>
        private bool NeedMaskWriteFunction(ModbusParameterMappingBase mapping)
        {
            return mapping is HoldingRegisterParameterMappingBase && mapping.BitLength < ModbusMappingConstants.BitCountOfOneRegister;
        }

        /// <summary>
        /// Collects the other parameters at the same register Address that this job does not write
        /// and that are currently insecure in the working copy. Only the start Address is compared,
        /// not bit ranges.
        /// </summary>
        private IEnumerable<string> GetParametersNeedToReadFirst(ModbusParameterMappingBase parameterToWrite)
        {
            List<string> parametersInSameRegister = new List<string>();
            foreach (ModbusParameterMappingBase ModbusParameterMapping in _busMappingConfig.Mappings)
            {
                if (IsParameterInSameRegister(ModbusParameterMapping, parameterToWrite))
                {
                    if (!IsParameterToWrite(ModbusParameterMapping.ParameterId) && IsInsecureParameter(ModbusParameterMapping.ParameterId))
                    {
                        parametersInSameRegister.Add(ModbusParameterMapping.ParameterId);
                    }
                }
            }

            return parametersInSameRegister;
        }

        private bool IsParameterToWrite(string parameterId)
        {
            return WriteRequests.Any(writeRequest => writeRequest.ParameterId == parameterId);
        }

        /// <summary>
        /// A result that is not an OnlineParameter, null included, counts as not insecure.
        /// </summary>
        private bool IsInsecureParameter(string parameterId)
        {
            OnlineParameter onlineParameter = (WorkingCopy.ParameterAccess.GetParameter(parameterId) as OnlineParameter);
            if (onlineParameter != null && onlineParameter.IsInsecure)
            {
                return true;
            }

            return false;
        }

        private bool IsParameterCanNotBeWritten(string parameterId)
        {
            return _parametersCanNotBeWritten.Exists(item => item == parameterId);
        }

        private bool IsParameterInSameRegister(ModbusParameterMappingBase parameterToCheck, ModbusParameterMappingBase comparingParameter)
        {
            return (parameterToCheck.Address == comparingParameter.Address) && (parameterToCheck.ParameterId != comparingParameter.ParameterId);
        }

        /// <summary>
        /// Appends only new IDs. For example, writes P1 and P3 that both need P2 produce one read
        /// of P2, while both dictionary entries still list P2.
        /// </summary>
        private void SaveIntoPrereadParameterList(List<string> prereadParameterList, IEnumerable<string> prereadParameters)
        {
            foreach (string prereadParameter in prereadParameters)
            {
                if (!prereadParameterList.Exists(item => item == prereadParameter))
                {
                    prereadParameterList.Add(prereadParameter);
                }
            }
        }
        #endregion

        #region Create Transaction
        private FdtList<TransactionRequest> CreatePrereadTransactionRequests(IModbusTransactionCreator transactionCreator, IEnumerable<string> prereadParameters)
        {
            FdtList<TransactionRequest> transactionRequests = new FdtList<TransactionRequest>();

            ReadOnlyCollection<ModbusParameterMappingBase> prereadParameterMappings = GetCorrespondingParameterMappings(prereadParameters);
            transactionRequests.AddRange(transactionCreator.CreateReadHoldingRegistersRequests(prereadParameterMappings));

            return transactionRequests;
        }

        /// <summary>
        /// IDs without a mapping are skipped silently here, unlike the ParameterRequest overload,
        /// which throws.
        /// </summary>
        private ReadOnlyCollection<ModbusParameterMappingBase> GetCorrespondingParameterMappings(IEnumerable<string> parameterIds)
        {
            List<ModbusParameterMappingBase> parameterMappings = new List<ModbusParameterMappingBase>();
            foreach (string parameterId in parameterIds)
            {
                ModbusParameterMappingBase parameterMapping = GetCorrespondingParameterMapping(parameterId);
                if (parameterMapping != null)
                {
                    parameterMappings.Add(parameterMapping);
                }
            }
            return parameterMappings.AsReadOnly();
        }

        /// <summary>
        /// Writes come before reads: coil writes, then holding-register writes, then coil,
        /// discrete-input, holding-register and input-register reads. Blocked writes are removed
        /// first, so if all writes are blocked the classifier gets an empty list.
        /// </summary>
        private FdtList<TransactionRequest> CreateNormalTransactionRequests(IModbusTransactionCreator transactionCreator)
        {
            FdtList<TransactionRequest> transactionRequests = new FdtList<TransactionRequest>();
            if (WriteRequests.Count > 0)
            {
                IEnumerable<ParameterRequest> performableWriteRequests = GetPerformableWriteRequests(WriteRequests);
                ModbusParameterMappingClassifier ModbusParameterMappingClassifier = new ModbusParameterMappingClassifier(GetCorrespondingParameterMappings(performableWriteRequests));
                transactionRequests.AddRange(transactionCreator.CreateWriteCoilRequests(ModbusParameterMappingClassifier.CoilParameterMappings, WorkingCopy.ParameterAccess));
                transactionRequests.AddRange(transactionCreator.CreateWriteHoldingRegisterRequest(ModbusParameterMappingClassifier.HoldingRegisterParameterMappings, WorkingCopy.ParameterAccess));
            }

            if (ReadRequests.Count > 0)
            {
                ModbusParameterMappingClassifier ModbusParameterMappingClassifier = new ModbusParameterMappingClassifier(GetCorrespondingParameterMappings(ReadRequests.Cast<ParameterRequest>()));
                transactionRequests.AddRange(transactionCreator.CreateReadCoilRequests(ModbusParameterMappingClassifier.CoilParameterMappings));
                transactionRequests.AddRange(transactionCreator.CreateReadDiscreteInputsRequests(ModbusParameterMappingClassifier.DiscreteInputParameterMappings));
                transactionRequests.AddRange(transactionCreator.CreateReadHoldingRegistersRequests(ModbusParameterMappingClassifier.HoldingRegisterParameterMappings));
                transactionRequests.AddRange(transactionCreator.CreateReadInputRegistersRequests(ModbusParameterMappingClassifier.InputRegisterParameterMappings));
            }

            return transactionRequests;
        }

        private IEnumerable<ParameterRequest> GetPerformableWriteRequests(IEnumerable<ParameterWriteRequest> writeRequests)
        {
            List<ParameterRequest> performableWriteRequest = new List<ParameterRequest>();
            foreach (ParameterWriteRequest writeRequest in writeRequests)
            {
                if (!_parametersCanNotBeWritten.Exists(item => item == writeRequest.ParameterId))
                {
                    performableWriteRequest.Add(writeRequest);
                }
            }
            return performableWriteRequest;
        }

        /// <summary>
        /// A single request without a mapping aborts the whole batch with
        /// FdtOperationFailedException.
        /// </summary>
        private IEnumerable<ModbusParameterMappingBase> GetCorrespondingParameterMappings(IEnumerable<ParameterRequest> parameterRequests)
        {
            List<ModbusParameterMappingBase> parameterMappings = new List<ModbusParameterMappingBase>();
            foreach (ParameterRequest parameterRequest in parameterRequests)
            {
                ModbusParameterMappingBase parameterMapping = _busMappingConfig.Mappings.FirstOrDefault(it => it.ParameterId == parameterRequest.ParameterId);
                if (parameterMapping != null)
                {
                    parameterMappings.Add(parameterMapping);
                }
                else
                {
                    throw new FdtOperationFailedException(string.Format("Can't find corresponding ParameterMapping, ParameterId = {0}.", parameterRequest.ParameterId));
                }
            }
            return parameterMappings;
        }
        #endregion

        #region Map Transaction Responses
        /// <summary>
        /// A parameter that is not an OnlineParameter is left unchanged.
        /// </summary>
        private void SetParameterToInsecure(string parameterId, string errorInfo)
        {
            OnlineParameter onlineParameter = (WorkingCopy.ParameterAccess.GetParameter(parameterId) as OnlineParameter);
            if (onlineParameter != null)
            {
                onlineParameter.IsInsecure = true;
                onlineParameter.ErrorInfo = errorInfo;
            }
        }

        /// <summary>
        /// Any read request is enough to continue; otherwise at least one write must be unblocked.
        /// With writes A and B and only A blocked, B gives true. With both blocked and no reads,
        /// the job ends.
        /// </summary>
        private bool IsMoreTransactionNeeded()
        {
            if (ReadRequests.Any())
            {
                return true;
            }

            foreach (ParameterWriteRequest writeRequest in WriteRequests)
            {
                bool canBeWritten = true;
                foreach (string parameterId in _parametersCanNotBeWritten)
                {
                    if (writeRequest.ParameterId == parameterId)
                    {
                        canBeWritten = false;
                        break;
                    }
                }

                if (canBeWritten)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion
        #endregion
    }
}
