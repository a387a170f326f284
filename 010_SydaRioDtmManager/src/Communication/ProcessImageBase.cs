/*
 * Keeps a device model's list of bus masters and one process image description per bus master in
 * the model's dataset, and exposes them through the asynchronous Begin/End pattern of
 * IProcessImage. At construction both are loaded from the dataset, but only in the dataset states
 * Initialize checks, and the bus master ids decide which stored process images are looked up.
 * Derived classes do the actual reading and writing of a process image, each wrapped in a
 * ManualDtmOperation started under one shared operation group. SetIOSignalInfo finds a signal by
 * id in the loaded images and updates it locally, then forwards the change to the owning device's
 * DTM, saves that master's image and raises ProcessImageChanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Fdt;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.ProcessImage;
using Fdt.Frame;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Utils;

namespace SydaRio.DtmManager.Communication
{
    public abstract class ProcessImageBase : IProcessImage
    {
        /// <summary>
        /// Dataset key under which the whole bus master list is stored as one byte blob;
        /// SaveBusMasterInfo describes its layout.
        /// </summary>
        private const string BusMasterInfoKey = @"ProcessImage-BusMasterInfo";
        /// <summary>
        /// Group name passed to DtmOperation.Start by both the get and the set operation.
        /// </summary>
        private const string ProcessImageGroup = @"ProcessImageGroup";
        /// <summary>
        /// Null means not loaded; the BusMasterInfo getter then fills it from
        /// InitializeBusMasterInfo and saves it at once.
        /// </summary>
        private FdtList<BusMasterInfo> _busMasterInfos;
        private readonly DeviceModelBase _deviceModel;
        private readonly DtmOperationExecutionType _operationExecutionType;
        private readonly object _eventLock = new object();
        /// <summary>
        /// Process image per bus master id; filled at construction only in the dataset states
        /// Initialize checks, otherwise created empty on first access of ProcessImageInfos.
        /// </summary>
        private IDictionary<string, ProcessImageInfo> _processImageInfos;

        protected ProcessImageBase(DeviceModelBase deviceModel, DtmOperationExecutionType operationExecutionType)
        {
            _deviceModel = deviceModel;
            _operationExecutionType = operationExecutionType;

            // Initialize can reach the abstract InitializeBusMasterInfo through the BusMasterInfo
            // getter, so that override may run before the derived constructor body and must not
            // depend on fields it sets.
            Initialize();
        }

        /// <summary>
        /// Called whenever BusMasterInfo is read while the list is null, for example when the
        /// dataset holds no stored bus masters; its result is saved right away.
        /// </summary>
        protected abstract FdtList<BusMasterInfo> InitializeBusMasterInfo();

        /// <summary>
        /// Derived read; it receives the operation object itself together with the cancellation
        /// token and the caller's progress callback.
        /// </summary>
        protected abstract void GetProcessImageInfo(ManualDtmOperation<ProcessImageInfo> operation, string masterId,
                                                    DtmOperationCancellationToken cancellationToken, ProgressCallback progressCallback);

        protected abstract void SetProcessImageInfo(ManualDtmOperation operation, string masterId, ProcessImageInfo processImageDescription,
                                                    DtmOperationCancellationToken cancellationToken, ProgressCallback progressCallback);
        #region IProcessImage
        public IAsyncResult BeginGetProcessImageInfo(string masterId, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // The lambda captures masterId and progress, so the derived method runs with the
            // caller's values whenever the operation is executed.
            var operation = new ManualDtmOperation<ProcessImageInfo>("GetProcessImageInfo", (manualOperation, cancellationToken) =>
                GetProcessImageInfo(manualOperation, masterId, cancellationToken, progress), callback, asyncState);
            // The returned operation is the IAsyncResult the caller later hands to
            // EndGetProcessImageInfo or CancelGetProcessImageInfo.
            _deviceModel.DtmComponent.DtmOperation.Start(ProcessImageGroup, operation, _operationExecutionType);
            return operation;
        }

        public void CancelGetProcessImageInfo(IAsyncResult asyncResult)
        {
            // Only an IAsyncResult created by BeginGetProcessImageInfo passes this cast; anything
            // else, including null, raises ArgumentException.
            var operation = asyncResult as ManualDtmOperation<ProcessImageInfo>;
            if (operation == null)
            {
                throw new ArgumentException(@"Could not interpret the asnyc result.", "asyncResult");
            }

            operation.Cancel();
        }

        public ProcessImageInfo EndGetProcessImageInfo(IAsyncResult asyncResult)
        {
            var operation = asyncResult as ManualDtmOperation<ProcessImageInfo>;
            if (operation == null)
            {
                throw new ArgumentException(@"Could not interpret the asnyc result.", "asyncResult");
            }

            return operation.GetResult();
        }

        public IAsyncResult BeginSetProcessImageInfo(string masterId, ProcessImageInfo processImageDescription, ProgressCallback progress,
                                                     AsyncCallback callback, object asyncState)
        {
            var operation =
                new ManualDtmOperation("SetProcessImageInfo",
                                       (manualOperation, cancellationToken) =>
                                       SetProcessImageInfo(manualOperation, masterId, processImageDescription, cancellationToken, progress),
                                       callback, asyncState);
            _deviceModel.DtmComponent.DtmOperation.Start(ProcessImageGroup, operation, _operationExecutionType);
            return operation;
        }

        public void EndSetProcessImageInfo(IAsyncResult asyncResult)
        {
            // Any IAsyncResult that is not a ManualDtmOperation, including null, raises
            // ArgumentException; nothing is returned, the call only waits on the operation.
            var operation = asyncResult as ManualDtmOperation;
            if (operation == null)
            {
                throw new ArgumentException(@"Could not interpret the asnyc result.", "asyncResult");
            }

            operation.Wait();
        }

        public void SetIOSignalInfo(string id, string frameApplicationTag, bool isLocked)
        {
            string masterId;
            DeviceProcessImageGroup deviceProcessImageGroup;
            // Searches every loaded master; on a hit, masterId and deviceProcessImageGroup come
            // back as the master key and the innermost device group holding the signal. An unknown
            // id returns null, and then nothing is changed, saved or raised.
            var currentProcessImageSection = GetProcessImageSection(id, out masterId, out deviceProcessImageGroup);
            if (currentProcessImageSection != null)
            {
                // ProcessImageSection is a reference type and the section is the object held in
                // the dictionary, so this change is what the save below persists.
                currentProcessImageSection.IOSignalInfo.FrameApplicationTag = frameApplicationTag;
                currentProcessImageSection.IOSignalInfo.IsLocked = isLocked;

                ITopology topology = _deviceModel.DtmComponent.FrameApplication.Topology;
                // Runs once the topology delivers the device's DTM proxy; the proxy is disposed
                // after the single call, and the signal is forwarded on the first of its active
                // protocols.
                AsyncCallback callback = asyncResult =>
                                             {
                                                 using (var deviceProxy = topology.EndGetDtm(asyncResult))
                                                 {
                                                     var busses = deviceProxy.NetworkData.ActiveProtocols;
                                                     deviceProxy.ProcessData.SetIOSignalInfo(busses[0].ProtocolId, id, frameApplicationTag, isLocked);
                                                 }
                                             };
                // Not awaited, so the local save and the event below can happen before the device
                // DTM has received the change.
                topology.BeginGetDtm(deviceProcessImageGroup.DtmSystemTag, callback, null);

                // Saves only this master's image and passes true for openTransaction, unlike
                // SaveProcessImageInfos, which opens one transaction itself and passes false.
                SaveProcessImageInfo(masterId, _processImageInfos[masterId], true);
                var changedProcessImageItems = new FdtList<IdReference> { new IdReference(id) };
                InvokeProcessImageChanged(masterId, changedProcessImageItems);
            }
        }

        public FdtList<BusMasterInfo> BusMasterInfo
        {
            get
            {
                // TryLoadBusMasterInfo leaves the field null when nothing is stored, so the
                // derived default is used and written back immediately.
                if (_busMasterInfos == null)
                {
                    _busMasterInfos = InitializeBusMasterInfo();
                    SaveBusMasterInfo();
                }

                return _busMasterInfos;
            }
            set
            {
                // Null or empty lists are ignored, so this setter cannot clear the list and the
                // stored value stays as it was.
                if (value == null || value.Count == 0)
                {
                    return;
                }

                _busMasterInfos = value;
                SaveBusMasterInfo();
            }
        }

        public event ProcessImageChangedEventHandler ProcessImageChanged
        {
            add
            {
                // Adding and removing handlers are serialized on _eventLock; raising does not take
                // the lock but reads a snapshot of the delegate.
                lock (_eventLock)
                {
                    _processImageChanged += value;
                }
            }
            remove
            {
                lock (_eventLock)
                {
                    _processImageChanged -= value;
                }
            }
        }

        private event ProcessImageChangedEventHandler _processImageChanged;
        #endregion

        protected DeviceModelBase DeviceModel
        {
            get { return _deviceModel; }
        }

        protected IDictionary<string, ProcessImageInfo> ProcessImageInfos
        {
            get
            {
                if (_processImageInfos == null)
                {
                    _processImageInfos = new Dictionary<string, ProcessImageInfo>();
                }

                return _processImageInfos;
            }
        }

        protected void InvokeProcessImageChanged(string masterId, FdtList<IdReference> changedProcessImageItems)
        {
            // The copy to a local keeps a handler removed on another thread between the null check
            // and the call from leaving a null delegate to invoke.
            ProcessImageChangedEventHandler processImageChanged = _processImageChanged;
            if (processImageChanged != null)
            {
                // The sender passed is this device's own DTM system tag, not the master's.
                processImageChanged(_deviceModel.DtmComponent.RuntimeInformation.DtmSystemTag, masterId, changedProcessImageItems);
            }
        }

        protected void SaveProcessImageInfo(string masterId, ProcessImageInfo processImageInfo, bool openTransaction)
        {
            // The key must match the format TryLoadProcessImageInfos passes to
            // LoadProcessImageInfos, or saved images are not found on load; master id M1 gives
            // ProcessImageInfo-M1.
            var key = string.Format(CultureInfo.InvariantCulture, @"ProcessImageInfo-{0}", masterId);
            PersistHelper.SavePersistentObject(_deviceModel.DtmComponent.Dataset, key, processImageInfo, openTransaction);
        }

        protected void SaveBusMasterInfo()
        {
            if (_busMasterInfos == null)
            {
                return;
            }

            // Layout: a 4-byte count, then one length-prefixed string per bus master from
            // BinaryWriter.Write(string), which TryLoadBusMasterInfo reads back in the same order;
            // two masters give count 2 followed by two strings.
            byte[] result;
            using (var ms = new MemoryStream())
            using (var writer = new BinaryWriter(ms))
            {
                writer.Write(_busMasterInfos.Count);
                foreach (var busMasterInfo in _busMasterInfos)
                {
                    writer.Write(DataContractHelper.Serialize(busMasterInfo));
                }
                // Flushed before ToArray so every written byte is in the memory stream.
                writer.Flush();

                result = ms.ToArray();
            }
            //--- Persists the bus-master info
            PersistHelper.SavePersistentData(_deviceModel.DtmComponent.Dataset, BusMasterInfoKey, result, true);
        }

        protected void SaveProcessImageInfos()
        {
            // Saves all masters only when the started transaction reports it is locked, otherwise
            // nothing is saved; each save passes false to work inside this one transaction, and
            // the finally closes it even if a save throws.
            if (_deviceModel.DtmComponent.Dataset.StartTransaction().IsLocked)
            {
                try
                {
                    foreach (var processImageInfo in _processImageInfos)
                    {
                        SaveProcessImageInfo(processImageInfo.Key, processImageInfo.Value, false);
                    }
                }
                finally
                {
                    // ReSharper disable once PossibleNullReferenceException
                    _deviceModel.DtmComponent.Dataset.CloseTransaction(true);
                }
            }
        }

        private void Initialize()
        {
            // In any other dataset state nothing is loaded here and both fields stay null until
            // first use.
            if (_deviceModel.DatasetState == DatasetState.InitializedExplicit || _deviceModel.DatasetState == DatasetState.Paused)
            {
                // Bus masters must load first, because the process image keys are built from their
                // ids.
                TryLoadBusMasterInfo();
                TryLoadProcessImageInfos();
            }
        }

        private ProcessImageSection GetProcessImageSection(string ioSignalId, out string masterId, out DeviceProcessImageGroup deviceProcessImageGroup)
        {
            foreach (var processImageInfo in ProcessImageInfos)
            {
                foreach (var processImageItem in processImageInfo.Value.ProcessImageItems)
                {
                    // Only device groups at the top level are searched, so a section placed
                    // directly in a master's item list is never matched.
                    if (processImageItem is DeviceProcessImageGroup)
                    {
                        var deviceImageGroup = processImageItem as DeviceProcessImageGroup;
                        // ref lets the recursive search replace the top-level group with the
                        // nested group that directly holds the section.
                        var result = GetDeviceProcessImageSection(ioSignalId, ref deviceImageGroup);
                        if (result != null)
                        {
                            masterId = processImageInfo.Key;
                            deviceProcessImageGroup = deviceImageGroup;
                            return result;
                        }
                    }
                }
            }
            masterId = null;
            deviceProcessImageGroup = null;
            return null;
        }

        /// <summary>
        /// Depth-first search in item order; the first section whose IOSignalInfo.Id matches wins.
        /// For group A holding group B holding section x, it returns x and sets the ref to B; on a
        /// miss the ref is left unchanged.
        /// </summary>
        private ProcessImageSection GetDeviceProcessImageSection(string ioSignalId, ref DeviceProcessImageGroup deviceProcessImageGroup)
        {
            if (deviceProcessImageGroup.ProcessImageItems == null)
            {
                return null;
            }

            foreach (var processImageItem in deviceProcessImageGroup.ProcessImageItems)
            {
                if (processImageItem is ProcessImageSection)
                {
                    var processImageSection = processImageItem as ProcessImageSection;
                    if (processImageSection.IOSignalInfo.Id == ioSignalId)
                    {
                        return processImageSection;
                    }
                }
                else if (processImageItem is DeviceProcessImageGroup)
                {
                    var deviceImageGroup = processImageItem as DeviceProcessImageGroup;
                    var result = GetDeviceProcessImageSection(ioSignalId, ref deviceImageGroup);
                    if (result != null)
                    {
                        // Updated only on a hit, so after unwinding the caller holds the innermost
                        // group.
                        deviceProcessImageGroup = deviceImageGroup;
                        return result;
                    }
                }
            }
            return null;
        }

        protected void TryLoadBusMasterInfo()
        {
            // Reuses or creates the list, then reads the blob written by SaveBusMasterInfo.
            if (_busMasterInfos != null)
            {
                _busMasterInfos.Clear();
            }
            else
            {
                _busMasterInfos = new FdtList<BusMasterInfo>();
            }

            var bytes = PersistHelper.LoadPersistentData(_deviceModel.DtmComponent.Dataset, BusMasterInfoKey);
            if (bytes != null)
            {
                using (var ms = new MemoryStream(bytes, false))
                using (var reader = new BinaryReader(ms))
                {
                    var busMasterInfoCount = reader.ReadInt32();
                    for (var i = 0; i < busMasterInfoCount; i++)
                    {
                        var busMasterInfo = DataContractHelper.Deserialize<BusMasterInfo>(reader.ReadString());
                        _busMasterInfos.Add(busMasterInfo);
                    }
                }
            }
            else
            {
                // With no stored data the field goes back to null, so the next BusMasterInfo read
                // falls back to InitializeBusMasterInfo.
                _busMasterInfos = null;
            }
        }

        private void TryLoadProcessImageInfos()
        {
            if (_processImageInfos != null)
            {
                _processImageInfos.Clear();
            }

            // This format string must match the key built in SaveProcessImageInfo.
            _processImageInfos = LoadProcessImageInfos(@"ProcessImageInfo-{0}");
        }

        private IDictionary<string, ProcessImageInfo> LoadProcessImageInfos(string format)
        {
            var processImageInfos = new Dictionary<string, ProcessImageInfo>();

            // Goes through the BusMasterInfo property, so when no bus masters are stored,
            // InitializeBusMasterInfo runs and is saved here. Masters without a stored image are
            // left out, and a bus master id listed twice with a stored image makes Add throw.
            foreach (var busMasterInfo in BusMasterInfo)
            {
                var key = string.Format(CultureInfo.InvariantCulture, format, busMasterInfo.Id);
                var processImageInfo = PersistHelper.LoadPersistentObject<ProcessImageInfo>(_deviceModel.DtmComponent.Dataset, key);

                if (processImageInfo != null)
                {
                    processImageInfos.Add(busMasterInfo.Id, processImageInfo);
                }
            }

            return processImageInfos;
        }
    }
}
