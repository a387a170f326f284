/*
 * Exposes a device model's offline parameter dataset through the FDT instance-data interface as
 * asynchronous operations. Each Begin method wraps a worker in a ManualDtmOperation, starts it in
 * the shared operation group and returns it as the IAsyncResult that the matching Cancel and End
 * methods unwrap. GetDataInfo turns the parameter-group tree into DataGroup and Data descriptions.
 * Read and Write resolve each request against a working copy of the offline dataset and convert
 * between offline parameter types and FDT DataValue types. A write that changes anything is
 * committed, saved, reported through events, marked as modified in the DTM and optionally sent to
 * the audit trail, and the modified flag is persisted in the DTM dataset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt;
using Cynorix.Datatypes;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.DataAccess;
using Fdt.Frame.AuditTrail;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Exceptions;
using SydaRio.DtmManager.Parameter.Model.ParameterGroups;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Parameter.Types.Offline;
using SydaRio.DtmManager.ParameterExposure.AuditTrail;
using SydaRio.DtmManager.Utils;


namespace SydaRio.DtmManager.ParameterExposure
{
    /// <summary>
    /// Base for instance-data providers; derived classes supply the device model and execution type
    /// and may override the virtual steps that build descriptions or read and write single
    /// parameters.
    /// </summary>
    public abstract class InstanceDataBase : IInstanceData
    {
        #region Fields

        /// <summary>
        /// Operation group name passed to DtmOperation.Start by all three Begin methods, so
        /// data-info, read and write operations are started under the same group.
        /// </summary>
        private const string InstanceDataGroup = "InstanceDataGroup";
        /// <summary>
        /// Key under which the modified-in-DTM flag is saved to and loaded from the DTM dataset.
        /// </summary>
        private const string InstanceDatasetState = "InstanceDatasetState";

        private readonly DeviceModelBase _deviceModel;
        private readonly DtmOperationExecutionType _operationExecutionType;
        /// <summary>
        /// Guards add and remove on all three event backing fields; raising an event copies the
        /// delegate instead of taking this lock.
        /// </summary>
        private readonly object _eventLock = new object();

        /// <summary>
        /// Current modified-in-DTM state; set from persisted data in Initialize and changed only
        /// through SetInstanceDataState.
        /// </summary>
        private ModificationInDtm _modifiedInDtm;
        private event DataInfoChangedEventHandler _dataValueChanged;
        private event DataInfoChangedEventHandler _dataInfoChanged;
        private event ModifiedInDtmChangedEventHandler _modifiedInDtmChanged;

        #endregion


        #region Constructors

        /// <summary>
        /// deviceModel is not null-checked here, but Initialize dereferences it at once. Initialize
        /// runs before any derived constructor body, so it relies only on the two fields set above.
        /// </summary>
        protected InstanceDataBase(DeviceModelBase deviceModel, DtmOperationExecutionType operationExecutionType)
        {
            _deviceModel = deviceModel;
            _operationExecutionType = operationExecutionType;

            Initialize();
        }

        #endregion


        #region Properties

        protected DeviceModelBase DeviceModel 
        {
            get 
            {
                return _deviceModel;
            }
        }

        #endregion


        #region IInstanceData

        /// <summary>
        /// The progress argument is not passed on; only the callback and state go to the operation,
        /// which runs GetDataInfo under the execution type given at construction.
        /// </summary>
        public IAsyncResult BeginGetDataInfo(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            var getInstanceInfoOperation = new ManualDtmOperation<DataInfo>("GetDataInfo", GetDataInfo, callback, asyncState);
            _deviceModel.DtmComponent.DtmOperation.Start(InstanceDataGroup, getInstanceInfoOperation, _operationExecutionType);

            return getInstanceInfoOperation;
        }

        /// <summary>
        /// The as-cast throws ArgumentException for any IAsyncResult that is not a
        /// ManualDtmOperation&lt;DataInfo&gt;, i.e. not one returned by BeginGetDataInfo.
        /// </summary>
        public void CancelGetDataInfo(IAsyncResult asyncResult)
        {
            var getInstanceDataOperation = asyncResult as ManualDtmOperation<DataInfo>;
            if (getInstanceDataOperation == null)
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");

            getInstanceDataOperation.Cancel();
        }

        /// <summary>
        /// Returns the DataInfo that GetDataInfo stored with SetResult, as produced by the
        /// operation's GetResult.
        /// </summary>
        public DataInfo EndGetDataInfo(IAsyncResult asyncResult)
        {
            var getInstanceDataOperation = asyncResult as ManualDtmOperation<DataInfo>;
            if (getInstanceDataOperation == null)
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");

            return getInstanceDataOperation.GetResult();
        }

        /// <summary>
        /// The lambda captures readRequests and progress so the operation can call Read with its
        /// own cancellation token when it is run.
        /// </summary>
        public IAsyncResult BeginRead(FdtList<ReadRequest> readRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            var readParametersOperation = new ManualDtmOperation<FdtList<ResponseInfo>>(
                                                                    "Read",
                                                                    (operation, token) =>
                                                                        {
                                                                            Read(operation, token, readRequests, progress);
                                                                            return;
                                                                        }, 
                                                                    callback, 
                                                                    asyncState);

            _deviceModel.DtmComponent.DtmOperation.Start(InstanceDataGroup, readParametersOperation, _operationExecutionType);
            return readParametersOperation;
        }

        /// <summary>
        /// Read and write operations share the type
        /// ManualDtmOperation&lt;FdtList&lt;ResponseInfo&gt;&gt;, so this check accepts any result
        /// of BeginRead or BeginWrite.
        /// </summary>
        public void CancelRead(IAsyncResult asyncResult)
        {
            var readParametersOperation = asyncResult as ManualDtmOperation<FdtList<ResponseInfo>>;
            if (readParametersOperation == null)
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");

            readParametersOperation.Cancel();
        }

        /// <summary>
        /// Returns the response list that Read set, or whatever GetResult does with the exception
        /// Read stored through SetException.
        /// </summary>
        public FdtList<ResponseInfo> EndRead(IAsyncResult asyncResult)
        {
            var readParametersOperation = asyncResult as ManualDtmOperation<FdtList<ResponseInfo>>;
            if (readParametersOperation == null)
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");

            return readParametersOperation.GetResult();
        }

        /// <summary>
        /// Same pattern as BeginRead, with the worker delegating to Write; both run in the
        /// InstanceDataGroup group.
        /// </summary>
        public IAsyncResult BeginWrite(FdtList<WriteRequest> writeRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            var writeParametersOperation = new ManualDtmOperation<FdtList<ResponseInfo>>(
                                                                    "Write", 
                                                                    (operation, token) =>
                                                                        {
                                                                            Write(operation, token, writeRequests, progress);
                                                                            return;
                                                                        }, 
                                                                    callback, 
                                                                    asyncState);

            _deviceModel.DtmComponent.DtmOperation.Start(InstanceDataGroup, writeParametersOperation, _operationExecutionType);
            return writeParametersOperation;
        }

        public void CancelWrite(IAsyncResult asyncResult)
        {
            var writeParametersOperation = asyncResult as ManualDtmOperation<FdtList<ResponseInfo>>;
            if (writeParametersOperation == null)
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");

            writeParametersOperation.Cancel();
        }

        public FdtList<ResponseInfo> EndWrite(IAsyncResult asyncResult)
        {
            var writeParametersOperation = asyncResult as ManualDtmOperation<FdtList<ResponseInfo>>;
            if (writeParametersOperation == null)
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");

            return writeParametersOperation.GetResult();
        }

        /// <summary>
        /// Persists the new state before raising ModifiedInDtmChanged, so handlers that reload see
        /// the saved value. The event fires even when the state is unchanged, carrying true only
        /// for ModifiedInDtm.
        /// </summary>
        public void SetInstanceDataState(ModificationInDtm state)
        {
            _modifiedInDtm = state;
            SaveInstanceDataState();

            InvokeModifiedInDtmChanged(_modifiedInDtm == ModificationInDtm.ModifiedInDtm);
        }

        public ModificationInDtm ModifiedInDtm 
        {
            get
            {
                return _modifiedInDtm;
            }
        }

        public event DataInfoChangedEventHandler DataInfoChanged
        {
            add { lock (_eventLock) { _dataInfoChanged += value; } }
            remove { lock (_eventLock) { _dataInfoChanged -= value; } }
        }

        public event ModifiedInDtmChangedEventHandler ModifiedInDtmChanged
        {
            add { lock (_eventLock) { _modifiedInDtmChanged += value; } }
            remove { lock (_eventLock) { _modifiedInDtmChanged -= value; } }
        }

        public event DataInfoChangedEventHandler DataValueChanged
        {
            add { lock (_eventLock) { _dataValueChanged += value; } }
            remove { lock (_eventLock) { _dataValueChanged -= value; } }
        }

        #endregion


        #region Overridable Methods

        /// <summary>
        /// Builds one top-level DataGroup per group returned by GetAllGroups; nested groups are
        /// added by CreateDataGroup's recursion. With no groups the result holds an empty
        /// DeviceDataItems list.
        /// </summary>
        protected virtual void GetDataInfo(ManualDtmOperation<DataInfo> operation)
        {
            var instanceDataInfo = new DataInfo 
                { 
                    DeviceDataItems = new FdtList<DataItem>() 
                };

            foreach (var parameterGroup in DeviceModel.OfflineDataset.GetAllGroups())
            {
                instanceDataInfo.DeviceDataItems.Add(CreateDataGroup(parameterGroup));
            }

            operation.SetResult(instanceDataInfo);
        }

        /// <summary>
        /// Runs inside the operation started by BeginRead. All failures, including cancellation
        /// thrown by the token, are caught below, logged and handed to the operation with
        /// SetException, so no exception leaves this method.
        /// </summary>
        protected virtual void Read(ManualDtmOperation<FdtList<ResponseInfo>> operation, DtmOperationCancellationToken cancellationToken, FdtList<ReadRequest> readRequests, ProgressCallback<FdtList<ResponseInfo>> progressCallback)
        {
            try
            {
                int currentProgress = 0;  //Progress -> Current progress within the range specfied in DtmOperationLock.DtmOperationLock(long minProgress Range: [0, 100], long maxProgress Range: ([0, 100]), string text, bool canCancel, Component component).
                if (progressCallback != null)
                    progressCallback(new ProgressInfo<FdtList<ResponseInfo>>(currentProgress), null);

                // Checked once before any work and again before each request, so cancellation
                // takes effect between parameters, not in the middle of one.
                cancellationToken.ThrowIfCancellationRequested();

                var readResponse = new FdtList<ResponseInfo>();

                // A working copy is taken for reading only; nothing is committed, so reads never
                // change the offline dataset.
                var readWorkingCopy = DeviceModel.OfflineDataset.CreateWorkingCopy();

                int processedParametersCount = 0;
                foreach (var readRequest in readRequests)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    // ReadParameter returns null when the id does not resolve to an
                    // OfflineValueParameter, and that null is added to the response list as is.
                    var reponseInfo = ReadParameter(readWorkingCopy, readRequest);
                    readResponse.Add(reponseInfo);

                    if (progressCallback != null)
                    {
                        processedParametersCount++;
                        // Percentage of requests done, truncated by the int cast; for 3 requests
                        // the reports are 33, 66 and 100 (1/3*100 = 33.3 gives 33). An empty
                        // request list skips the loop, so this division never runs with a zero
                        // count.
                        currentProgress = (int)(((float)processedParametersCount / (float)readRequests.Count) * 100);
                        progressCallback(new ProgressInfo<FdtList<ResponseInfo>>(currentProgress), null);
                    }
                }

                // Float rounding and truncation can leave the last loop report below 100, so a
                // final 100 is always sent when a callback exists, even if the loop already sent
                // it.
                if (progressCallback != null)
                {
                    // ensure that 100% is reached 
                    currentProgress = 100;  //Progress> Current progress within the range specfied in DtmOperationLock.DtmOperationLock(long minProgress Range: [0, 100], long maxProgress Range: ([0, 100]), string text, bool canCancel, Component component).
                    progressCallback(new ProgressInfo<FdtList<ResponseInfo>>(currentProgress), null);
                }

                operation.SetResult(readResponse);
            }
            catch (Exception ex)
            {
                _deviceModel.DtmComponent.Logger.LogError(this, ex, "Failed to read instance data.");
                operation.SetException(ex);
            }
        }

        /// <summary>
        /// Applies every request to one working copy and commits only after all of them are
        /// processed and the whole copy is valid. As in Read, every exception, including
        /// cancellation and the validity failure, is logged and stored with SetException.
        /// </summary>
        protected virtual void Write(ManualDtmOperation<FdtList<ResponseInfo>> operation, DtmOperationCancellationToken cancellationToken, FdtList<WriteRequest> writeRequests, ProgressCallback<FdtList<ResponseInfo>> progressCallback)
        {
            try
            {
                int currentProgress = 0;        //Progress -> Current progress within the range specfied in DtmOperationLock.DtmOperationLock(long minProgress Range: [0, 100], long maxProgress Range: ([0, 100]), string text, bool canCancel, Component component).
                if (progressCallback != null)
                    progressCallback(new ProgressInfo<FdtList<ResponseInfo>>(currentProgress), null);

                cancellationToken.ThrowIfCancellationRequested();

                var writeResponse = new FdtList<ResponseInfo>();

                // The working copy is tagged with ValueSource.InstanceDataInterface as the source
                // of the values written through it.
                var writeWorkingCopy = DeviceModel.OfflineDataset.CreateWorkingCopy(ValueSource.InstanceDataInterface);

                int processedParametersCount = 0;
                foreach (var writeRequest in writeRequests)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    // A type mismatch or an unchanged value gives a response with ErrorInfo
                    // instead of throwing, so one bad request does not stop the others.
                    var reponseInfo = WriteParameter(writeWorkingCopy, writeRequest);
                    writeResponse.Add(reponseInfo);

                    if (progressCallback != null)
                    {
                        processedParametersCount++;
                        currentProgress = (int)(((float)processedParametersCount / (float)writeRequests.Count) * 100);
						progressCallback(new ProgressInfo<FdtList<ResponseInfo>>(currentProgress), null);
                    }
                }

                // Checked on the whole working copy after all requests are applied; if it fails,
                // the exception skips CommitChanges and the offline dataset keeps its previous
                // values.
                if (!writeWorkingCopy.AllParametersValid())
                {
                    throw new NotAllParametersValidException("Can't write data to Dataset, not all the data are valid.");
                }

                // Only responses without ErrorInfo count as changed, so unchanged values
                // (ValueUnchanged) and type mismatches never trigger a save, events or the audit
                // trail.
                var changedAccessbileData = GetChangedAccbileDataList(writeResponse);
                if (changedAccessbileData.Any())
                {
                    // Built before CommitChanges from a fresh working copy of the offline dataset,
                    // so the descriptions hold the values from before this write for the audit
                    // trail.
                    var originalParameterDescriptions = CreateParameterDescriptions(changedAccessbileData);
                    writeWorkingCopy.CommitChanges();

					// The commit updates the offline dataset, and this call persists it; events
					// and the modified flag follow only after both have run.
					DeviceModel.SaveOfflineDatasetWithTransaction();

                    InvokeDataValueChanged(changedAccessbileData);

                    // Marks the dataset as modified in DTM. This saves the flag and raises
                    // ModifiedInDtmChanged.
                    SetInstanceDataState(ModificationInDtm.ModifiedInDtm);

                    // Sent last, after the commit, so the audit sender's new working copy reads
                    // the written values to set against the originals captured above.
                    SendParameterChangedNotification(originalParameterDescriptions);
                }

                if (progressCallback != null)
                {
                    // ensure that 100% is reached
                    currentProgress = 100;      // Progress-> Current progress within the range specfied in DtmOperationLock.DtmOperationLock(long minProgress Range: [0, 100], long maxProgress Range: ([0, 100]), string text, bool canCancel, Component component).
                    progressCallback(new ProgressInfo<FdtList<ResponseInfo>>(currentProgress), null);
                }    

                // The response list holds one entry per request in request order, including error
                // entries.
                operation.SetResult(writeResponse);
            }
            catch (Exception ex)
            {
                _deviceModel.DtmComponent.Logger.LogError(this, ex, "Failed to write instance data.");
                operation.SetException(ex);
            }
        }

        /// <summary>
        /// Recursive: a group's items are its resolvable parameters first, in ParameterIds order,
        /// then its child groups. A working copy is created per group only to look up parameters;
        /// ids that do not resolve to an OfflineParameter are left out.
        /// </summary>
        protected virtual DataGroup CreateDataGroup(IParameterGroup parameterGroup)
        {
            var parameterGroupWorkingCopy = parameterGroup.CreateWorkingCopy();

            string id = parameterGroup.Id.ToString();
            string label = DeviceModel.TranslateToken(parameterGroup.Label);

            var dataItems = new FdtList<DataItem>();

            foreach (string parameterId in parameterGroup.ParameterIds)
            {
                var offlineParameter = parameterGroupWorkingCopy.ParameterAccess.GetParameter(parameterId) as OfflineParameter;
                if (offlineParameter != null)
                {
                    var data = CreateData(offlineParameter);
                    dataItems.Add(data);
                }
            }

            foreach (var childGroup in parameterGroup.ChildGroups)
            {
                var dataGroup = CreateDataGroup(childGroup);
                // Guards against an override of CreateDataGroup returning null for a child group.
                if (dataGroup != null)
                {
                    dataItems.Add(dataGroup);
                }
            }

            return new DataGroup(id, label, dataItems);
        }

        /// <summary>
        /// DisplayFormat stays an empty string when the parameter has no display-format property.
        /// Label and description are translated through the device model, and the parameter id is
        /// used for both of the first two constructor arguments.
        /// </summary>
        protected virtual Data CreateData(OfflineParameter parameter)
        {
            string label = DeviceModel.TranslateToken(parameter.Label);
            string description = DeviceModel.TranslateToken(parameter.Description);
            string format = string.Empty;

            if (parameter.HasProperty(PropertyIds.DisplayFormat))
            {
                format = parameter.GetProperty<string>(PropertyIds.DisplayFormat);
            }

            var datatypeInfo = GetDatatypeInfo(parameter);

            var result = new Data(parameter.Id, parameter.Id, label, true, true, datatypeInfo);
            result.Descriptor = description;
            result.DisplayFormat = format;
            result.IsChangeEnabled = true;

            return result;
        }

        /// <summary>
        /// Builds an EnumArray description with a String datatype; each entry keeps its numeric
        /// Value cast to uint and its translated caption, in the order Entries returns them.
        /// </summary>
        protected virtual EnumInfo CreateEnumInfo(EnumerationOfflineParameter enumerationParameter)
        {
            var enumInfo = new EnumInfo()
            {
                Datatype = Datatype.String,
                Type = EnumType.EnumArray,
                EnumEntries = new FdtList<EnumEntry>()
            };

            foreach (var enumerationEntry in enumerationParameter.Entries)
            {
                var enumEntry = new EnumEntry((uint)enumerationEntry.Value, DeviceModel.TranslateToken(enumerationEntry.Caption));
                enumInfo.EnumEntries.Add(enumEntry);
            }

            return enumInfo;
        }

        /// <summary>
        /// Maps the parameter's runtime type to an FDT Datatype by checking the known types in
        /// order. A parameter of any other type gets a DatatypeInfo whose Datatype keeps its
        /// default value; only enumerations get an Enumerator.
        /// </summary>
        protected DatatypeInfo GetDatatypeInfo(OfflineParameter parameter)
        {
            DatatypeInfo datatypeInfo = new DatatypeInfo();

            if (parameter is BoolOfflineParameter)
            {
                datatypeInfo.Datatype = Datatype.Boolean;
            }
            else if (parameter is IntOfflineParameter)
            {
                    datatypeInfo.Datatype = Datatype.Int;
            }
            else if (parameter is DoubleOfflineParameter)
            {
                    datatypeInfo.Datatype = Datatype.Double;
            }
            else if (parameter is StringOfflineParameter)
            {
                    datatypeInfo.Datatype = Datatype.String;
            }
            else if (parameter is FloatOfflineParameter)
            {
                    datatypeInfo.Datatype = Datatype.Float;
            }
            else if (parameter is ByteOfflineParameter)
            {
                    datatypeInfo.Datatype = Datatype.Byte;
            }
            else if (parameter is LongOfflineParameter)
            {
                    datatypeInfo.Datatype = Datatype.Long;
            }
            else if (parameter is UIntOfflineParameter)
            {
                    datatypeInfo.Datatype = Datatype.UInt;
            }
            else if (parameter is ULongOfflineParameter)
            {
                    datatypeInfo.Datatype = Datatype.ULong;
            }
            else if (parameter is DateTimeOfflineParameter)
            {
                    datatypeInfo.Datatype = Datatype.DateTime;
            }
            else if (parameter is TimeSpanOfflineParameter)
            {
                    datatypeInfo.Datatype = Datatype.TimeSpan;
            }
            else if (parameter is BinaryByteArrayOfflineParameter)
            {
                    datatypeInfo.Datatype = Datatype.BinaryByteArray;
            }
            else if (parameter is BinaryBitArrayOfflineParameter)
            {
                    datatypeInfo.Datatype = Datatype.BinaryBitArray;
            }
            else if (parameter is EnumerationOfflineParameter)
            {
                datatypeInfo.Datatype = Datatype.Enum;
                datatypeInfo.Enumerator = CreateEnumInfo(parameter as EnumerationOfflineParameter);
            }

            return datatypeInfo;
        }

        /// <summary>
        /// The timestamp is taken before the lookup, so success and error responses carry the time
        /// the request started. If the id does not resolve to an OfflineValueParameter the method
        /// returns null.
        /// </summary>
        protected virtual ResponseInfo ReadParameter(IWorkingCopy workingCopy, ReadRequest readRequest)
        {
            ResponseInfo responseInfo = null;
            DateTime timestamp = DateTime.Now;

            try
            {
                var offlineParameter = workingCopy.ParameterAccess.GetParameter(readRequest.DataId) as OfflineValueParameter;
                if (offlineParameter != null)
                {
                    var quality = new QualityInfo(QualityIndicator.Good) { LimitState = LimitState.NotLimited };
                    responseInfo = new ResponseInfo(readRequest.DataId, timestamp, quality);

                    var dataValue = GetDataValue(offlineParameter);
                    // GetDataValue returns null for parameter types it does not map; the response
                    // then keeps Good quality but carries a GeneralError with no value.
                    if (dataValue != null)
                    {
                        responseInfo.DataValue = dataValue;
                    }
                    else
                    {
                        responseInfo.DataValue = null;
                        responseInfo.ErrorInfo = new DataAccessErrorInfo(DataAccessError.GeneralError);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the lookup or conversion become a Bad-quality response whose
                // error descriptor is the exception message, so one failing parameter does not
                // abort the read.
                var quality = new QualityInfo(QualityIndicator.Bad) { LimitState = LimitState.NotLimited };
                responseInfo = new ResponseInfo(readRequest.DataId, timestamp, quality);
                responseInfo.DataValue = null;
                responseInfo.ErrorInfo = new DataAccessErrorInfo(DataAccessError.GeneralError)
                                            {
                                                Descriptor = ex.Message
                                            };
            }

            return responseInfo;
        }

        /// <summary>
        /// Wraps the parameter's current value in the matching FDT DataValue subtype, using the
        /// same type order as GetDatatypeInfo; unmapped types yield null.
        /// </summary>
        protected DataValue GetDataValue(OfflineParameter parameter)
        {
            DataValue result = null;

            if (parameter is BoolOfflineParameter)
            {
                result = new BooleanValue((parameter as BoolOfflineParameter).Value);
            }
            else if (parameter is IntOfflineParameter)
            {
                result = new IntValue((parameter as IntOfflineParameter).Value);
            }
            else if (parameter is DoubleOfflineParameter)
            {
                result = new DoubleValue((parameter as DoubleOfflineParameter).Value);
            }
            else if (parameter is StringOfflineParameter)
            {
                result = new StringValue((parameter as StringOfflineParameter).Value);
            }
            else if (parameter is FloatOfflineParameter)
            {
                result = new FloatValue((parameter as FloatOfflineParameter).Value);
            }
            else if (parameter is ByteOfflineParameter)
            {
                result = new ByteValue((parameter as ByteOfflineParameter).Value);
            }
            else if (parameter is LongOfflineParameter)
            {
                result = new LongValue((parameter as LongOfflineParameter).Value);
            }
            else if (parameter is UIntOfflineParameter)
            {
                result = new UIntValue((parameter as UIntOfflineParameter).Value);
            }
            else if (parameter is ULongOfflineParameter)
            {
                result = new ULongValue((parameter as ULongOfflineParameter).Value);
            }
            else if (parameter is DateTimeOfflineParameter)
            {
                result = new DateTimeValue((parameter as DateTimeOfflineParameter).Value);
            }
            else if (parameter is TimeSpanOfflineParameter)
            {
                result = new TimeSpanValue((parameter as TimeSpanOfflineParameter).Value);
            }
            else if (parameter is BinaryByteArrayOfflineParameter)
            {
                result = new BinaryByteArrayValue((parameter as BinaryByteArrayOfflineParameter).Value);
            }
            else if (parameter is BinaryBitArrayOfflineParameter)
            {
                result = new BinaryBitArrayValue((parameter as BinaryBitArrayOfflineParameter).Value);
            }
            else if (parameter is EnumerationOfflineParameter)
            {
                result = new EnumValue(GetEnumEntryValue(parameter as EnumerationOfflineParameter));
            }

            return result;
        }

        /// <summary>
        /// Turns the stored numeric value into an EnumEntry with the caption of the first entry
        /// whose Value matches. For example, value 2 with entries 1 and 2 gives EnumEntry(2,
        /// translated caption of entry 2); with no matching entry the display text is empty.
        /// </summary>
        protected EnumEntry GetEnumEntryValue(EnumerationOfflineParameter enumerationParameter)
        {
            uint index = (uint)enumerationParameter.Value;

            string displayValue = string.Empty;
            foreach (var entry in enumerationParameter.Entries)
            {
                if (entry.Value == index)
                {
                    displayValue = DeviceModel.TranslateToken(entry.Caption);
                    break;
                }
            }

            return new EnumEntry(index, displayValue);
        }

        /// <summary>
        /// True only when the DataValue subtype matches the parameter's type one to one; any
        /// unlisted parameter type returns false, so WriteParameter reports a type mismatch for it.
        /// </summary>
        protected bool IsMatchedDataType(OfflineParameter parameter, DataValue dataValue)
        {
            if (parameter is BoolOfflineParameter)
            {
                return dataValue is BooleanValue;
            }
            if (parameter is EnumerationOfflineParameter)
            {
                return dataValue is EnumValue;
            }
            if (parameter is IntOfflineParameter)
            {
                return dataValue is IntValue;
            }
            if (parameter is DoubleOfflineParameter)
            {
                return dataValue is DoubleValue;
            }
            if (parameter is StringOfflineParameter)
            {
                return dataValue is StringValue;
            }
            if (parameter is FloatOfflineParameter)
            {
                return dataValue is FloatValue;
            }
            if (parameter is ByteOfflineParameter)
            {
                return dataValue is ByteValue;
            }
            if (parameter is LongOfflineParameter)
            {
                return dataValue is LongValue;
            }
            if (parameter is UIntOfflineParameter)
            {
                return dataValue is UIntValue;
            }
            if (parameter is ULongOfflineParameter)
            {
                return dataValue is ULongValue;
            }
            if (parameter is DateTimeOfflineParameter)
            {
                return dataValue is DateTimeValue;
            }
            if (parameter is TimeSpanOfflineParameter)
            {
                return dataValue is TimeSpanValue;
            }
            if (parameter is BinaryByteArrayOfflineParameter)
            {
                return dataValue is BinaryByteArrayValue;
            }
            if (parameter is BinaryBitArrayOfflineParameter)
            {
                return dataValue is BinaryBitArrayValue;
            }

            return false;
        }

        /// <summary>
        /// Processes one write against the shared working copy without committing. It returns a
        /// Good-quality response carrying the written value when the value changed, an error
        /// response for a type mismatch or an unchanged value, and null when the id does not
        /// resolve to an OfflineValueParameter.
        /// </summary>
        protected virtual ResponseInfo WriteParameter(IWorkingCopy workingCopy, WriteRequest writeRequest)
        {
            ResponseInfo responseInfo = null;
            string dataId = writeRequest.DataId;
            DateTime timestamp = DateTime.Now;

            try
            {
                var offlineParameter = workingCopy.ParameterAccess.GetParameter(writeRequest.DataId) as OfflineValueParameter;
                if (offlineParameter != null)
                {
                    var quality = new QualityInfo(QualityIndicator.Good) { LimitState = LimitState.NotLimited };
                    responseInfo = new ResponseInfo(dataId, timestamp, quality);

                    // check data type is matched.
                    if (!IsMatchedDataType(offlineParameter, writeRequest.DataValue))
                    {
                        responseInfo.DataValue = null;
                        string errorMessage = string.Format("Data type of {0} is not matched with the datatype of write request Data value.", offlineParameter.Id);
                        responseInfo.ErrorInfo = new DataAccessErrorInfo(DataAccessError.GeneralError)
                        {
                            Descriptor = errorMessage
                        };
                    }
                    else
                    {
                        // check whether the parameter value and the write request value are same.
                        if (IsValueEqual(offlineParameter, writeRequest.DataValue))
                        {
                            responseInfo.DataValue = null;
                            string dataValueDescriptor = string.Format("Parameter value of {0} is equal to write request Data value.", offlineParameter.Id);
                            responseInfo.ErrorInfo = new DataAccessErrorInfo(DataAccessError.ValueUnchanged)
                            {
                                Descriptor = dataValueDescriptor
                            };
                        }
                        else
                        {
                            // set the write request value to the parameter value.
                            SetDataValue(offlineParameter, writeRequest.DataValue);

                            // Echoing the written value with no ErrorInfo is what marks this id as
                            // changed for GetChangedAccbileDataList.
                            responseInfo.DataValue = writeRequest.DataValue;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions, for example from SetValue, become a Bad-quality GeneralError
                // response with the exception message; the request is still listed, but with
                // ErrorInfo it never counts as changed.
                var quality = new QualityInfo(QualityIndicator.Bad) { LimitState = LimitState.NotLimited };
                responseInfo = new ResponseInfo(dataId, timestamp, quality);
                responseInfo.DataValue = null;
                responseInfo.ErrorInfo = new DataAccessErrorInfo(DataAccessError.GeneralError)
                                            {
                                                Descriptor = ex.Message
                                            };
            }

            return responseInfo;
        }

        /// <summary>
        /// Compares the parameter's value object with the request's Value using Equals, so both
        /// must have the same runtime type to be equal. Enumerations compare the stored value with
        /// the entry Index cast to Int32, and a request value that is not an EnumEntry counts as
        /// unequal.
        /// </summary>
        protected bool IsValueEqual(OfflineValueParameter parameter, DataValue dataValue)
        {
            bool result = false;

            if (parameter is BoolOfflineParameter ||
                parameter is IntOfflineParameter ||
                parameter is DoubleOfflineParameter ||
                parameter is StringOfflineParameter ||
                parameter is FloatOfflineParameter ||
                parameter is ByteOfflineParameter ||
                parameter is LongOfflineParameter ||
                parameter is UIntOfflineParameter ||
                parameter is ULongOfflineParameter || 
                parameter is DateTimeOfflineParameter ||
                parameter is TimeSpanOfflineParameter ||
                parameter is BinaryByteArrayOfflineParameter ||
                parameter is BinaryBitArrayOfflineParameter)
            {
                result = parameter.GetValue().Equals(dataValue.Value);
            }
            else if (parameter is EnumerationOfflineParameter)
            {
                var enumValue = dataValue.Value as EnumEntry;
                if (enumValue != null)
                {
                    result = parameter.GetValue().Equals((Int32)enumValue.Index);
                }
            }

            return result;
        }

        /// <summary>
        /// Writes the raw Value for the listed types and the entry Index for enumerations. A
        /// request value that is not an EnumEntry leaves an enumeration parameter unchanged, and
        /// unlisted parameter types are not touched.
        /// </summary>
        protected void SetDataValue(OfflineValueParameter parameter, DataValue dataValue)
        {
            if (parameter is BoolOfflineParameter ||
                parameter is IntOfflineParameter ||
                parameter is DoubleOfflineParameter ||
                parameter is StringOfflineParameter ||
                parameter is FloatOfflineParameter ||
                parameter is ByteOfflineParameter ||
                parameter is LongOfflineParameter ||
                parameter is UIntOfflineParameter ||
                parameter is ULongOfflineParameter ||
                parameter is DateTimeOfflineParameter ||
                parameter is TimeSpanOfflineParameter ||
                parameter is BinaryByteArrayOfflineParameter ||
                parameter is BinaryBitArrayOfflineParameter)
            {
                parameter.SetValue(dataValue.Value);
            }
            else if (parameter is EnumerationOfflineParameter)
            {
                var enumValue = dataValue.Value as EnumEntry;
                if (enumValue != null)
                {
                    parameter.SetValue(enumValue.Index);
                }
            }
        }

        /// <summary>
        /// Wraps a string in a ResourceToken through its single-argument constructor; used below
        /// for the audit-trail text "Write instance data".
        /// </summary>
        protected ResourceToken C(string constant)
        {
            return new ResourceToken(constant);
        }

        /// <summary>
        /// Builds a token with an empty module name; the two-argument overload below takes an
        /// explicit module.
        /// </summary>
        protected ResourceToken T(string token)
        {
            return new ResourceToken("", token);    // No Module required for DTM Manager at the moment.
        }

        protected ResourceToken T(string module, string token)
        {
            return new ResourceToken(module, token);
        }

        /// <summary>
        /// Copies the delegate into a local first, so a handler removed on another thread between
        /// the null check and the call cannot cause a null invocation. The sender argument is the
        /// DTM system tag.
        /// </summary>
        protected void InvokeDataInfoChanged(FdtList<IdReference> changedAccessbileData)
        {
            var eventHandler = _dataInfoChanged;
            if (eventHandler != null)
            {
                eventHandler(_deviceModel.DtmComponent.RuntimeInformation.DtmSystemTag, changedAccessbileData);
            }
        }

        /// <summary>
        /// Raised by Write after a successful save, with the ids of the parameters whose values
        /// changed.
        /// </summary>
        protected void InvokeDataValueChanged(FdtList<IdReference> changedAccessbileData)
        {
            var eventHandler = _dataValueChanged;
            if (eventHandler != null)
            {
                eventHandler(_deviceModel.DtmComponent.RuntimeInformation.DtmSystemTag, changedAccessbileData);
            }
        }

        /// <summary>
        /// Raised by SetInstanceDataState with true only for ModificationInDtm.ModifiedInDtm.
        /// </summary>
        protected void InvokeModifiedInDtmChanged(bool modifiedInDtm)
        {
            var eventHandler = _modifiedInDtmChanged;
            if (eventHandler != null)
            {
                eventHandler(_deviceModel.DtmComponent.RuntimeInformation.DtmSystemTag, modifiedInDtm);
            }
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// The persisted flag is loaded only in the OfflineDiagnosis and OfflineData dataset
        /// states; in any other state _modifiedInDtm keeps its default value.
        /// </summary>
        private void Initialize()
        {
            if (_deviceModel.DatasetState == DatasetState.OfflineDiagnosis || _deviceModel.DatasetState == DatasetState.OfflineData)
                LoadInstanceDataState();
        }

        /// <summary>
        /// Any ErrorInfo counts, including ValueUnchanged, which is how unchanged writes drop out
        /// of the changed list.
        /// </summary>
        private bool IsErrorResponse(ResponseInfo responseInfo)
        {
            return responseInfo.ErrorInfo != null;
        }

        /// <summary>
        /// Keeps the response order and turns each response without ErrorInfo into an IdReference
        /// for its DataId.
        /// </summary>
        private FdtList<IdReference> GetChangedAccbileDataList(FdtList<ResponseInfo> responseInfos)
        {
            var result = new FdtList<IdReference>();

            foreach (var responseInfo in responseInfos)
            {
                if (!IsErrorResponse(responseInfo))
                {
                    result.Add(new IdReference(responseInfo.DataId));
                }
            }

            return result;
        }

        /// <summary>
        /// Audit-trail notification is sent only when the device model reports audit-trail support;
        /// the flag passed as isCompleteRestoring is always false here.
        /// </summary>
        private void SendParameterChangedNotification(IList<ParameterDescription> originalParameterDescriptions)
        {
			bool isCompleteRestoring =false;
            if (DeviceModel.IsSupportedAuditTrail())
            {
                var parameterChangedSender = new ParameterChangedAuditTrailSender(DeviceModel.OfflineDataset.CreateWorkingCopy(), originalParameterDescriptions, DeviceModel.DtmComponent, DeviceModel.ResourceProvider, C("Write instance data"), isCompleteRestoring);
                parameterChangedSender.SendAuditTrailNotification();
            }
        }

        /// <summary>
        /// Ids that no longer resolve to an OfflineValueParameter are skipped, so the result can be
        /// shorter than the changed list.
        /// </summary>
        private IList<ParameterDescription> CreateParameterDescriptions(IEnumerable<IdReference> changedAccessbileData)
        {
            var result = new List<ParameterDescription>();
            var parameterWorkingCopy = DeviceModel.OfflineDataset.CreateWorkingCopy();

            foreach (var accessbileData in changedAccessbileData)
            {
                var offlineParameter = (parameterWorkingCopy.ParameterAccess.GetParameter(accessbileData.Id) as OfflineValueParameter);
                if (offlineParameter != null)
                {
                    var parameterDescription = CreateParameterDescription(offlineParameter);
                    result.Add(parameterDescription);
                }
            }

            return result;
        }

        /// <summary>
        /// The value is stored as the ToString of the parameter's value object, and unit and label
        /// are translated through the resource provider, not DeviceModel.TranslateToken.
        /// </summary>
        private ParameterDescription CreateParameterDescription(OfflineValueParameter offlineParameter)
        {
            string id = offlineParameter.Id;
            string value = offlineParameter.GetValue().ToString();
            string unit = DeviceModel.ResourceProvider.TranslateToken(offlineParameter.Unit);
            var label = DeviceModel.ResourceProvider.TranslateToken(offlineParameter.Label);

            return new ParameterDescription(id, value, unit)
            {
                Descriptor = label
            };
        }

        /// <summary>
        /// Reads the flag as a 4-byte Int32 starting at offset 0, matching the layout that
        /// BitConverter.GetBytes produces in SaveInstanceDataState. If nothing was ever saved, the
        /// data is null and the current state is kept.
        /// </summary>
        private void LoadInstanceDataState()
        {
            byte[] data = PersistHelper.LoadPersistentData(_deviceModel.DtmComponent.Dataset, InstanceDatasetState);
            if (data != null)
            {
                _modifiedInDtm = (ModificationInDtm)BitConverter.ToInt32(data, 0);
            }
        }

        /// <summary>
        /// Saves the current state as a 4-byte Int32 in machine byte order, the same layout
        /// LoadInstanceDataState expects.
        /// </summary>
        private void SaveInstanceDataState()
        {
            byte[] data = BitConverter.GetBytes((Int32)ModifiedInDtm);
            PersistHelper.SavePersistentData(_deviceModel.DtmComponent.Dataset, InstanceDatasetState, data, true);
        }

        #endregion
    }
}
