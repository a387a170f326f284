/*
 * Keeps the process data info for each protocol id and persists it in the DTM dataset. At
 * construction it loads saved items if the dataset is NotNormalized or Normalized. Otherwise, or
 * when nothing was found, the first get or set builds the map with InitializeProcessDataInfo and
 * saves it inside one dataset transaction. BeginGetProcessData queues an operation in a fixed
 * operation group whose work returns the info for one protocol, or null. SetIOSignalInfo searches
 * nested groups for a signal id, updates its tag and lock flag, saves that protocol's info and
 * raises ProcessDataChanged with the signal's id.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Fdt;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.IO;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Utils;

namespace SydaRio.DtmManager.Communication
{
    /// <summary>
    /// Provides the base class for the process data control.
    /// </summary>
    public abstract class ProcessDataBase : IProcessData
    {
        /// <summary>
        /// Group name passed to DtmOperation.Start, so every get operation from this class is
        /// queued in the same group.
        /// </summary>
        private const string ProcessDataGroup = "ProcessDataGroup";

        /// <summary>
        /// Guards only adding and removing handlers; raising the event works from a snapshot of the
        /// delegate.
        /// </summary>
        private readonly object _eventLock = new object();

        private readonly DeviceModelBase _deviceModel;
        private readonly DtmOperationExecutionType _operationExecutionType;

        /// <summary>
        /// Stays null until items are loaded or built; a load that finds no items leaves it null,
        /// so lazy building still happens later.
        /// </summary>
        private IDictionary<Guid, ProcessDataInfo> _processDataInfos;

        private event ProcessDataChangedEventHandler _processDataChanged;

        protected ProcessDataBase(DeviceModelBase deviceModel, DtmOperationExecutionType operationExecutionType)
        {
            _deviceModel = deviceModel;
            _operationExecutionType = operationExecutionType;

            Initialize();
        }

        /// <summary>
        /// Gets the device model.
        /// </summary>
        protected DeviceModelBase DeviceModel
        {
            get { return _deviceModel; }
        }

        /// <summary>
        /// Initializes the process data information for all protocols.
        /// </summary>
        /// <returns></returns>
        protected abstract Dictionary<Guid, ProcessDataInfo> InitializeProcessDataInfo();

        #region IProcessData

        /// <summary>
        /// Gets the process data information from the protocol id.
        /// </summary>
        /// <param name="protocolId">The protocol identification.</param>
        /// <returns></returns>
        public IAsyncResult BeginGetProcessData(Guid protocolId, AsyncCallback callback, object asyncState)
        {
            // The operation's work delegate fills in its result; the returned operation is the
            // IAsyncResult the caller later passes to EndGetProcessData.
            var operation = new ManualDtmOperation<ProcessDataInfo>("GetProcessDataInfo",
                                                                    delegate(ManualDtmOperation<ProcessDataInfo> theOperation)
                                                                    {
                                                                        GetProcessDataInfo(theOperation, protocolId);
                                                                    }, callback, asyncState);
            // The execution type given to the constructor decides how DtmOperation runs this
            // operation.
            _deviceModel.DtmComponent.DtmOperation.Start(ProcessDataGroup, operation, _operationExecutionType);
            return operation;
        }

        /// <summary>
        /// Ends the get process data.
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        /// <returns></returns>
        public ProcessDataInfo EndGetProcessData(IAsyncResult asyncResult)
        {
            // Only the operation type created by BeginGetProcessData is accepted; any other
            // IAsyncResult throws ArgumentException.
            var operation = asyncResult as ManualDtmOperation<ProcessDataInfo>;
            if (!(asyncResult is ManualDtmOperation<ProcessDataInfo>))
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }

            return operation.GetResult();
        }

        /// <summary>
        /// Sets the io signal information.
        /// </summary>
        /// <param name="protocolId">The protocol identification.</param>
        /// <param name="id">The identification.</param>
        /// <param name="frameApplicationTag">The frame application tag.</param>
        /// <param name="isLocked">if set to <c>true</c> [is locked].</param>
        public void SetIOSignalInfo(Guid protocolId, string id, string frameApplicationTag, bool isLocked)
        {
            // Same lazy building as GetProcessDataInfo, so a set before any get still has a map to
            // work on.
            if (_processDataInfos == null)
            {
                _processDataInfos = InitializeProcessDataInfo();
                SaveProcessDataInfos();
            }

            // An unknown protocol or a signal id that is not found does nothing: no save and no
            // event.
            if (_processDataInfos.ContainsKey(protocolId))
            {
                var processDataInfo = _processDataInfos[protocolId];
                var ioSignalInfo = GetIOSignalInfo(processDataInfo.ProcessDataItems, id);
                if (ioSignalInfo != null)
                {
                    ioSignalInfo.FrameApplicationTag = frameApplicationTag;
                    ioSignalInfo.IsLocked = isLocked;
                    // Passing true makes this save open its own dataset transaction, unlike the
                    // batch save in SaveProcessDataInfos.
                    SaveProcessDataInfo(protocolId, processDataInfo, true);
                    // Handlers are told about just the one signal that changed.
                    InvokeProcessDataChanged(protocolId, new FdtList<IdReference>(new IdReference(id)));
                }
            }
        }

        /// <summary>
        /// Occurs when the process data has changed.
        /// </summary>
        public event ProcessDataChangedEventHandler ProcessDataChanged
        {
            add
            {
                lock (_eventLock)
                {
                    _processDataChanged += value;
                }
            }
            remove
            {
                lock (_eventLock)
                {
                    _processDataChanged -= value;
                }
            }
        }

        protected void InvokeProcessDataChanged(Guid protocolId, FdtList<IdReference> changedIOSignalInfos)
        {
            // Copying to a local means a handler removed after the null check cannot leave a null
            // delegate to call.
            ProcessDataChangedEventHandler processDataChanged = _processDataChanged;
            if (processDataChanged != null)
            {
                processDataChanged(_deviceModel.DtmComponent.RuntimeInformation.DtmSystemTag, protocolId,
                                   changedIOSignalInfos);
            }
        }

        #endregion

        #region private methods

        protected void SaveProcessDataInfo(Guid protocolId, ProcessDataInfo processDataInfo, bool openTransaction)
        {
            // Builds an item name from the fixed prefix and the GUID in hyphenated D format,
            // matching the pattern TryLoadProcessDataInfos uses, so saved items load back under
            // their protocol ids.
            var itemName = string.Format(CultureInfo.InvariantCulture, "ProcessDataInfo-{0}",
                                         protocolId.ToString("D"));

            PersistHelper.SavePersistentObject(_deviceModel.DtmComponent.Dataset, itemName, processDataInfo,
                                               openTransaction);
        }

        private void Initialize()
        {
            // In any other dataset state nothing is loaded, and the map is built on first use.
            if ((_deviceModel.DatasetState == DatasetState.NotNormalized) ||
                (_deviceModel.DatasetState == DatasetState.Normalized))
            {
                TryLoadProcessDataInfos();
            }
        }

        private void TryLoadProcessDataInfos()
        {
            if (_processDataInfos != null)
                _processDataInfos.Clear();


            // Each loaded pair becomes one map entry; a repeated key would make Dictionary.Add
            // throw.
            var persistedProcessDataInfos = PersistHelper.LoadPersistentObjects<ProcessDataInfo>(_deviceModel,
                                                                                                 "ProcessDataInfo-{0}");

            foreach (var persistedProcessDataInfo in persistedProcessDataInfos)
            {
                // The map is created only when at least one item was loaded.
                if (_processDataInfos == null)
                    _processDataInfos = new Dictionary<Guid, ProcessDataInfo>();

                _processDataInfos.Add(persistedProcessDataInfo.Key, persistedProcessDataInfo.Value);
            }
        }

        private void SaveProcessDataInfos()
        {
            if (_processDataInfos == null)
            {
                return;
            }

            // Items are saved only if the started transaction reports IsLocked; otherwise nothing
            // is written, though the in-memory map is kept.
            if (_deviceModel.DtmComponent.Dataset.StartTransaction().IsLocked)
            {
                try
                {
                    foreach (var pdi in _processDataInfos)
                    {
                        // False because the transaction is already open here.
                        SaveProcessDataInfo(pdi.Key, pdi.Value, false);
                    }
                }
                finally
                {
                    // Closing in finally ends the transaction even if one of the saves throws.
                    _deviceModel.DtmComponent.Dataset.CloseTransaction(true);
                }
            }
        }

        /// <summary>
        /// Depth-first search through nested groups that returns the first signal with a matching
        /// id, or null; items that are neither signals nor groups are skipped.
        /// </summary>
        private IOSignalInfo GetIOSignalInfo(FdtList<ProcessDataItem> processDataItems, string id)
        {
            foreach (var processDataItem in processDataItems)
            {
                var ioSignalInfo = processDataItem as IOSignalInfo;
                if (ioSignalInfo != null)
                {
                    var ioSignalInfoL = ioSignalInfo;
                    if (ioSignalInfoL.Id == id)
                    {
                        return ioSignalInfoL;
                    }
                }
                else
                {
                    var processDataGroup = processDataItem as ProcessDataGroup;
                    if (processDataGroup != null)
                    {
                        var processDataGroupL = processDataGroup;
                        var ios = GetIOSignalInfo(processDataGroupL.ProcessDataItems, id);
                        if (ios != null)
                            return ios;
                    }
                }
            }
            return null;
        }

        private void GetProcessDataInfo(ManualDtmOperation<ProcessDataInfo> operation, Guid protocolId)
        {
            // Builds the map and saves it the first time it is needed when nothing was loaded.
            if (_processDataInfos == null)
            {
                _processDataInfos = InitializeProcessDataInfo();
                SaveProcessDataInfos();
            }

            // An unknown protocol gives a null result rather than an exception.
            ProcessDataInfo pi = null;
            if (_processDataInfos.ContainsKey(protocolId))
            {
                pi = _processDataInfos[protocolId];
            }
            operation.SetResult(pi);
        }
        #endregion
    }
}
