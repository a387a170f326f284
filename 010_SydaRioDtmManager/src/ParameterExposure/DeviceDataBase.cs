/*
 * Exposes a device model's online parameters through the FDT device data interface: browsing the
 * parameter group tree, reading values and writing values. Each public Begin call wraps a
 * protected worker method in a ManualDtmOperation and starts it in the shared DeviceDataGroup,
 * using the execution type given at construction; the matching End call returns the worker's
 * result. Reads and writes both run inside a dataset transaction, talk to the device through a
 * synchronous CommunicationJob and translate between online parameters and FDT data values. A
 * persisted modification-in-device state is loaded at construction, updated after device writes
 * and announced to ModifiedInDeviceChanged subscribers.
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
using Fdt.Frame.Storage;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Exceptions;
using SydaRio.DtmManager.Parameter.Model.ParameterGroups;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Parameter.Types.Online;
using SydaRio.DtmManager.Utils;

// ReSharper disable once CheckNamespace
namespace SydaRio.DtmManager.ParameterExposure
{
    /// <summary>
    /// Subclasses can override GetDataInfo, Read, Write, ReadParameter and WriteParameter, while
    /// the type mapping helpers they rely on are not virtual.
    /// </summary>
    public abstract class DeviceDataBase : IDeviceData
    {
        #region Private Members

        /// <summary>
        /// Group name that every Begin method passes to DtmOperation.Start, so get-data-info, read
        /// and write operations all share one group.
        /// </summary>
        private const string DeviceDataGroup = "DeviceDataGroup";

        /// <summary>
        /// Key under which the modification-in-device state is saved to and loaded from the
        /// dataset's persistent data as four bytes.
        /// </summary>
        private const string DeviceDatasetState = "DeviceDatasetState";

        private readonly DeviceModelBase _deviceModel;

        /// <summary>
        /// Passed unchanged to each DtmOperation.Start call; the device communication inside Read
        /// and Write is created as synchronous whatever this value is.
        /// </summary>
        private readonly DtmOperationExecutionType _operationExecutionType;

        /// <summary>
        /// Guards subscription changes to both events; raising them copies the delegate instead of
        /// taking this lock.
        /// </summary>
        private readonly object _eventLock = new object();

        /// <summary>
        /// Holds the enum's default value unless the constructor loads a saved state or
        /// SetDeviceDataState replaces it.
        /// </summary>
        private ModificationInDevice _modifiedInDevice;

        #endregion

        #region Constructor

        /// <summary>
        /// Initialize dereferences deviceModel straight away, so it must not be null; it is stored
        /// before Initialize reads its dataset state.
        /// </summary>
        protected DeviceDataBase(DeviceModelBase deviceModel, DtmOperationExecutionType operationExecutionType)
        {
            _deviceModel = deviceModel;
            _operationExecutionType = operationExecutionType;

            // Runs during base construction, so a subclass constructor body runs only after the
            // saved state has been loaded.
            Initialize();
        }

        #endregion

        #region Protected Properties

        protected DeviceModelBase DeviceModel
        {
            get { return _deviceModel; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The progress argument is not passed on. The returned operation is the handle that
        /// CancelGetDataInfo and EndGetDataInfo expect.
        /// </summary>
        public IAsyncResult BeginGetDataInfo(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            var asyncOperation = new ManualDtmOperation<DataInfo>(
                "GetDataInfo", GetDataInfo, callback, asyncState);

            _deviceModel.DtmComponent.DtmOperation.Start(DeviceDataGroup, asyncOperation, _operationExecutionType);

            return asyncOperation;
        }

        public void CancelGetDataInfo(IAsyncResult asyncResult)
        {
            var dataInfoOperation = asyncResult as ManualDtmOperation<DataInfo>;

            // Any other IAsyncResult, including a handle from BeginRead, is rejected with an
            // ArgumentException before Cancel is reached.
            if (!(asyncResult is ManualDtmOperation<DataInfo>))
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }

            dataInfoOperation.Cancel();
        }

        public DataInfo EndGetDataInfo(IAsyncResult asyncResult)
        {
            var dataInfoOperation = asyncResult as ManualDtmOperation<DataInfo>;

            if (!(asyncResult is ManualDtmOperation<DataInfo>))
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }

            // GetResult yields the DataInfo that GetDataInfo passed to SetResult.
            return dataInfoOperation.GetResult();
        }

        public IAsyncResult BeginRead(FdtList<ReadRequest> readRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            // The lambda captures the requests and progress callback so Read receives them,
            // together with the operation and its cancellation token, when DtmOperation runs it.
            var asyncOperation = new ManualDtmOperation<FdtList<ResponseInfo>>(
                "Read", (ManualDtmOperation<FdtList<ResponseInfo>> operation, DtmOperationCancellationToken token) => Read(operation, token, readRequests, progress), callback, asyncState);

            _deviceModel.DtmComponent.DtmOperation.Start(DeviceDataGroup, asyncOperation, _operationExecutionType);

            return asyncOperation;
        }

        public void CancelRead(IAsyncResult asyncResult)
        {
            var responseInfoOperation = asyncResult as ManualDtmOperation<FdtList<ResponseInfo>>;

            // Read and write handles share the same generic type, so CancelRead also accepts a
            // handle from BeginWrite and the other way round.
            if (!(asyncResult is ManualDtmOperation<FdtList<ResponseInfo>>))
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }

            responseInfoOperation.Cancel();
        }

        /// <summary>
        /// Returns the response list passed to SetResult, one entry per read request.
        /// </summary>
        public FdtList<ResponseInfo> EndRead(IAsyncResult asyncResult)
        {
            var responseInfoOperation = asyncResult as ManualDtmOperation<FdtList<ResponseInfo>>;

            if (!(asyncResult is ManualDtmOperation<FdtList<ResponseInfo>>))
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }

            return responseInfoOperation.GetResult();
        }

        public IAsyncResult BeginWrite(FdtList<WriteRequest> writeRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            // Same wrapping as BeginRead, but the lambda forwards the write requests to Write.
            var asyncOperation = new ManualDtmOperation<FdtList<ResponseInfo>>(
                "Write", (ManualDtmOperation<FdtList<ResponseInfo>> operation, DtmOperationCancellationToken token) => Write(operation, token, writeRequests, progress), callback, asyncState);

            _deviceModel.DtmComponent.DtmOperation.Start(DeviceDataGroup, asyncOperation, _operationExecutionType);

            return asyncOperation;
        }

        public void CancelWrite(IAsyncResult asyncResult)
        {
            var responseInfoOperation = asyncResult as ManualDtmOperation<FdtList<ResponseInfo>>;

            if (!(asyncResult is ManualDtmOperation<FdtList<ResponseInfo>>))
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }

            responseInfoOperation.Cancel();
        }

        public FdtList<ResponseInfo> EndWrite(IAsyncResult asyncResult)
        {
            var responseInfoOperation = asyncResult as ManualDtmOperation<FdtList<ResponseInfo>>;

            if (!(asyncResult is ManualDtmOperation<FdtList<ResponseInfo>>))
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }

            return responseInfoOperation.GetResult();
        }

        public void SetDeviceDataState(ModificationInDevice state)
        {
            // The field is set, then persisted, then announced, so a subscriber reading
            // ModifiedInDevice already sees the new value.
            _modifiedInDevice = state;
            SaveDeviceDataState();

            // The event argument is true only for UnknownState; every other state is announced as
            // false.
            InvokeModifiedInDeviceChanged(_modifiedInDevice == ModificationInDevice.UnknownState);
        }

        #endregion

        #region Public Events

        public event DataInfoChangedEventHandler DataInfoChanged
        {
            add
            {
                lock (_eventLock)
                {
                    _dataInfoChanged += value;
                }
            }

            remove
            {
                lock (_eventLock)
                {
                    _dataInfoChanged -= value;
                }
            }
        }

        /// <summary>
        /// Backing delegate for DataInfoChanged; it is raised only through InvokeDataInfoChanged.
        /// </summary>
        private event DataInfoChangedEventHandler _dataInfoChanged;

        public event ModifiedInDeviceChangedEventHandler ModifiedInDeviceChanged
        {
            add
            {
                lock (_eventLock)
                {
                    _modifiedInDeviceChanged += value;
                }
            }

            remove
            {
                lock (_eventLock)
                {
                    _modifiedInDeviceChanged -= value;
                }
            }
        }

        /// <summary>
        /// Backing delegate for ModifiedInDeviceChanged; it is raised only through
        /// InvokeModifiedInDeviceChanged.
        /// </summary>
        private event ModifiedInDeviceChangedEventHandler _modifiedInDeviceChanged;

        #endregion

        #region Public Properties

        /// <summary>
        /// Read-only view; change it through SetDeviceDataState so the value is also persisted and
        /// announced.
        /// </summary>
        public ModificationInDevice ModifiedInDevice
        {
            get { return _modifiedInDevice; }
        }

        #endregion

        #region Protected Methods

        protected virtual void GetDataInfo(ManualDtmOperation<DataInfo> operation)
        {
            // Each top-level group of the online dataset becomes one DataGroup, with nested groups
            // added recursively by CreateDataGroup. With no groups the result holds an empty item
            // list.
            var dataInfo = new DataInfo { DeviceDataItems = new FdtList<DataItem>() };

            foreach (var parameterGroup in DeviceModel.OnlineDataset.GetAllGroups())
            {
                dataInfo.DeviceDataItems.Add(CreateDataGroup(parameterGroup));
            }

            operation.SetResult(dataInfo);
        }

        /// <summary>
        /// Read the parameters from device and DTM Cache.
        /// </summary>
        protected virtual void Read(ManualDtmOperation<FdtList<ResponseInfo>> operation,
            DtmOperationCancellationToken cancellationToken,
            FdtList<ReadRequest> readRequests,
            ProgressCallback<FdtList<ResponseInfo>> progressCallback)
        {
            try
            {
                // Locks the dataset; a refused lock becomes an FdtLockDatasetException that the
                // catch below stores on the operation.
                var lockResult = DeviceModel.DtmComponent.Dataset.StartTransaction();
                if (!lockResult.IsLocked)
                {
                    throw new FdtLockDatasetException(lockResult.Message);
                }

                var percent = 0;
                if (progressCallback != null)
                {
                    // Progress is reported at 0 before any work and at 100 after it; percentages
                    // from the communication job are forwarded in between by ReadDataProgress.
                    progressCallback(new ProgressInfo<FdtList<ResponseInfo>>(percent), null);
                }

                // Cancellation is checked only here, after the lock and before device traffic. The
                // thrown exception takes the same catch path as any other failure.
                if (cancellationToken.IsCancellationRequested)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                }

                // Device first, cache second: ReadParametersFromDtm builds its working copy only
                // after the communication job has returned, and the responses are built from that
                // working copy.
                ReadParametersFromDevice(readRequests, progressCallback);

                var responseInfos = ReadParametersFromDtm(readRequests);

                if (progressCallback != null)
                {
                    percent = 100;
                    progressCallback(new ProgressInfo<FdtList<ResponseInfo>>(percent), null);
                }

                operation.SetResult(responseInfos);
            }
            catch (Exception exception)
            {
                // Failures are logged and stored on the operation rather than thrown, so the
                // caller meets them through EndRead.
                _deviceModel.DtmComponent.Logger.LogError(this, exception, "Failed to read device data.");
                operation.SetException(exception);
            }
            finally
            {
                // Runs on every path, including when the lock was refused; Read itself never calls
                // CommitTransaction.
                DeviceModel.DtmComponent.Dataset.CloseTransaction(false);
            }
        }

        /// <summary>
        /// Write the parameters to DTM Cache and device.
        /// </summary>
        protected virtual void Write(ManualDtmOperation<FdtList<ResponseInfo>> operation,
            DtmOperationCancellationToken cancellationToken,
            FdtList<WriteRequest> writeRequests,
            ProgressCallback<FdtList<ResponseInfo>> progressCallback)
        {
            try
            {
                var lockResult = DeviceModel.DtmComponent.Dataset.StartTransaction();
                if (!lockResult.IsLocked)
                {
                    throw new FdtLockDatasetException(lockResult.Message);
                }

                var percent = 0;
                if (progressCallback != null)
                {
                    progressCallback(new ProgressInfo<FdtList<ResponseInfo>>(percent), null);
                }

                if (cancellationToken.IsCancellationRequested)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                }

                // The working copy is tagged with ValueSource.DeviceDataInterface and receives the
                // requested values before anything reaches the device.
                var workingCopy = DeviceModel.OnlineDataset.CreateWorkingCopy(ValueSource.DeviceDataInterface);

                // Problems with single requests become error responses rather than exceptions, so
                // every request gets an entry.
                var writeResponseInfos = WriteParametersToDtm(workingCopy, writeRequests);

                // One invalid parameter in the working copy aborts the whole write before commit
                // and before device traffic; finally then closes the transaction without
                // committing.
                if (!workingCopy.AllParametersValid())
                {
                    throw new NotAllParametersValidException("Can't write data to device, not all the data are valid.");
                }

                // Only responses without ErrorInfo count as changed. Example: three requests where
                // one has a type mismatch and one repeats the current value give a list with one
                // id.
                var changedAccessbileData = GetChangedAccessibleDataList(writeResponseInfos);
                // When nothing changed, the working copy is not committed, the device is not
                // contacted and the transaction is not committed, but the responses are still
                // returned.
                if (changedAccessbileData.Any())
                {
                    // Built before CommitChanges and from a separate working copy;
                    // WriteParametersToDevice passes these descriptions on as
                    // ParameterOriginalValue.
                    var parameterDescriptions = CreateParameterDescriptions(changedAccessbileData);

                    workingCopy.CommitChanges();

                    // C wraps the text as a constant ResourceToken, used as the communication
                    // job's description.
                    WriteParametersToDevice(parameterDescriptions, C("Write Device Data"), progressCallback);

                    // The modification in device should set the "Device Modified" even no error happens.
                    SetDeviceDataState(ModificationInDevice.UnknownState);

                    // Reached only if the device write returned without throwing; an exception
                    // skips both the state change and this commit and goes to the catch.
                    DeviceModel.DtmComponent.Dataset.CommitTransaction();
                }

                if (progressCallback != null)
                {
                    percent = 100;
                    progressCallback(new ProgressInfo<FdtList<ResponseInfo>>(percent), null);
                }

                // Returns every response, including the error responses filtered out of the device
                // write.
                operation.SetResult(writeResponseInfos);
            }
            catch (Exception exception)
            {
                _deviceModel.DtmComponent.Logger.LogError(this, exception, "Failed to write device data.");
                operation.SetException(exception);
            }
            finally
            {
                // Closes the transaction on every path, after a successful CommitTransaction as
                // well.
                DeviceModel.DtmComponent.Dataset.CloseTransaction(false);
            }
        }

        /// <summary>
        /// Recursive: each call adds the group's own parameters first, then one nested DataGroup
        /// per child group, so parameters come before subgroups in the item list.
        /// </summary>
        protected DataGroup CreateDataGroup(IParameterGroup parameterGroup)
        {
            // The working copy is used here only to resolve parameter ids to parameter objects.
            var workingCopy = parameterGroup.CreateWorkingCopy();

            var id = parameterGroup.Id.ToString();

            var name = DeviceModel.TranslateToken(parameterGroup.Label);

            var dataItems = new FdtList<DataItem>();
            foreach (var parameterId in parameterGroup.ParameterIds)
            {
                // Ids that resolve to nothing or to a parameter that is not an OnlineParameter are
                // skipped without an entry.
                var parameter = workingCopy.ParameterAccess.GetParameter(parameterId) as OnlineParameter;
                if (parameter != null)
                {
                    var dataGroup = CreateData(parameter);
                    dataItems.Add(dataGroup);
                }
            }

            foreach (var childGroup in parameterGroup.ChildGroups)
            {
                DataGroup dataGroup = CreateDataGroup(childGroup);
                if (dataGroup != null)
                {
                    dataItems.Add(dataGroup);
                }
            }

            return new DataGroup(id, name, dataItems);
        }

        /// <summary>
        /// Builds one Data entry; the parameter id is passed as both of the first two constructor
        /// arguments, and every entry gets IsChangeEnabled set to true whether or not it is
        /// writable.
        /// </summary>
        protected Data CreateData(OnlineParameter parameter)
        {
            var name = DeviceModel.TranslateToken(parameter.Label);

            var descriptor = DeviceModel.TranslateToken(parameter.Description);

            var writable = parameter.IsWriteable;

            var readable = parameter.IsReadable;

            var displayFormat = string.Empty;
            // Without a display format property, the format stays empty.
            if (parameter.HasProperty(PropertyIds.DisplayFormat))
            {
                displayFormat = parameter.GetProperty<string>(PropertyIds.DisplayFormat);
            }

            // For enumeration parameters this also builds the entry list shown to the caller.
            var datatypeInfo = GetDatatypeInfo(parameter);

            return new Data(parameter.Id, parameter.Id, name, readable, writable, datatypeInfo)
            {
                Descriptor = descriptor,
                DisplayFormat = displayFormat,
                IsChangeEnabled = true
            };
        }

        /// <summary>
        /// The entry list follows the parameter's entries in their order, each value cast to UInt32
        /// and each caption translated; the declared Datatype is TString with UnsignedIntType
        /// entries.
        /// </summary>
        protected EnumInfo CreateEnumInfo(EnumerationOnlineParameter enumerationParameter)
        {
            var enumInfo = new EnumInfo
            {
                Datatype = Datatype.TString,
                Type = EnumType.UnsignedIntType,
                EnumEntries = new FdtList<EnumEntry>()
            };

            foreach (var enumEntry in enumerationParameter.Entries)
            {
                var entry = new EnumEntry((UInt32)enumEntry.Value, DeviceModel.TranslateToken(enumEntry.Caption));

                enumInfo.EnumEntries.Add(entry);
            }

            return enumInfo;
        }

        /// <summary>
        /// Maps the runtime parameter class to an FDT datatype by testing classes in a fixed order;
        /// a parameter of any other class gets a DatatypeInfo whose Datatype is left at its
        /// default.
        /// </summary>
        protected DatatypeInfo GetDatatypeInfo(OnlineParameter parameter)
        {
            var datatypeInfo = new DatatypeInfo();

            if (parameter is BoolOnlineParameter)
            {
                datatypeInfo.Datatype = Datatype.TBool;
            }
            else if (parameter is IntOnlineParameter)
            {
                datatypeInfo.Datatype = Datatype.TInt;
            }
            else if (parameter is DoubleOnlineParameter)
            {
                datatypeInfo.Datatype = Datatype.TDouble;
            }
            else if (parameter is StringOnlineParameter)
            {
                datatypeInfo.Datatype = Datatype.TString;
            }
            else if (parameter is FloatOnlineParameter)
            {
                datatypeInfo.Datatype = Datatype.TFloat;
            }
            else if (parameter is ByteOnlineParameter)
            {
                datatypeInfo.Datatype = Datatype.TByte;
            }
            else if (parameter is LongOnlineParameter)
            {
                datatypeInfo.Datatype = Datatype.TLong;
            }
            else if (parameter is UIntOnlineParameter)
            {
                datatypeInfo.Datatype = Datatype.TUInt;
            }
            else if (parameter is ULongOnlineParameter)
            {
                datatypeInfo.Datatype = Datatype.TULong;
            }
            else if (parameter is DateTimeOnlineParameter)
            {
                datatypeInfo.Datatype = Datatype.TDateTime;
            }
            else if (parameter is TimeSpanOnlineParameter)
            {
                datatypeInfo.Datatype = Datatype.TTimeSpan;
            }
            else if (parameter is BinaryByteArrayOnlineParameter)
            {
                datatypeInfo.Datatype = Datatype.TBinaryByteArray;
            }
            else if (parameter is BinaryBitArrayOnlineParameter)
            {
                datatypeInfo.Datatype = Datatype.TBinaryBitArray;
            }
            else if (parameter is EnumerationOnlineParameter)
            {
                datatypeInfo.Datatype = Datatype.TEnum;
                datatypeInfo.Enumerator = CreateEnumInfo(parameter as EnumerationOnlineParameter);
            }

            return datatypeInfo;
        }

        /// <summary>
        /// Read the request parameters values from device.
        /// </summary>
        protected void ReadParametersFromDevice(IEnumerable<ReadRequest> readRequests,
            ProgressCallback<FdtList<ResponseInfo>> progressCallback)
        {
            // The PhysicalDevice value source marks this working copy as the one the job fills
            // from the device.
            var workingCopy = DeviceModel.OnlineDataset.CreateWorkingCopy(ValueSource.PhysicalDevice);
            var comJob = new CommunicationJob(DeviceModel, workingCopy, DtmOperationExecutionType.Synchronous);

            // Only ids that resolve to a readable value parameter are queued; the others are
            // dropped here and still get a response later from ReadParameter.
            foreach (var readRequest in readRequests)
            {
                var parameter = workingCopy.ParameterAccess.GetParameter(readRequest.DataId) as OnlineValueParameter;
                if (parameter != null && parameter.IsReadable)
                {
                    comJob.AddReadRequest(new ParameterReadRequest { ParameterId = readRequest.DataId });
                }
            }

            // The progress lambda forwards job progress to the caller's callback, and EndExecute
            // is called straight away, so this method returns only once the job has finished.
            IAsyncResult asyncResult = comJob.BeginExecute(null, (progressinfo, asyncstate) => ReadDataProgress(progressinfo, asyncstate, progressCallback), null);
            comJob.EndExecute(asyncResult);
        }

        /// <summary>
        /// Read the request parameters values from DTM cache.
        /// </summary>
        protected FdtList<ResponseInfo> ReadParametersFromDtm(IEnumerable<ReadRequest> readRequests)
        {
            // Produces exactly one entry per request in request order, so responses line up with
            // requests by index; an entry may be null when ReadParameter finds no value parameter.
            var responseInfos = new FdtList<ResponseInfo>();

            // A fresh working copy created after any device read for this call has finished.
            var workingCopy = DeviceModel.OnlineDataset.CreateWorkingCopy();

            foreach (var readRequest in readRequests)
            {
                var responseInfo = ReadParameter(workingCopy, readRequest);
                responseInfos.Add(responseInfo);
            }

            return responseInfos;
        }

        /// <summary>
        /// Returns null for an id that does not resolve to an OnlineValueParameter; every other
        /// outcome, exceptions included, yields a response with a quality and, on failure, an
        /// ErrorInfo.
        /// </summary>
        protected virtual ResponseInfo ReadParameter(IWorkingCopy workingCopy, ReadRequest readRequest)
        {
            ResponseInfo responseInfo = null;
            var dataId = readRequest.DataId;
            // One timestamp per request, taken before the lookup and reused on the error path too.
            var timeStamp = DateTime.Now;

            try
            {
                var parameter = workingCopy.ParameterAccess.GetParameter(readRequest.DataId) as OnlineValueParameter;
                if (parameter != null)
                {
                    // An insecure value is never returned: the response carries Bad quality and
                    // NotAccessible, with the parameter's own error text as descriptor.
                    if (parameter.IsInsecure)
                    {
                        var quality = new QualityInfo(QualityIndicator.Bad)
                        {
                            LimitState = LimitState.NoLimit
                        };

                        responseInfo = new ResponseInfo(dataId, timeStamp, quality)
                        {
                            DataValue = null,
                            ErrorInfo = new DataAccessErrorInfo(DataAccessError.NotAccessible)
                            {
                                Descriptor = parameter.ErrorInfo
                            }
                        };
                    }
                    else
                    {
                        // Secure values are reported as Good combined with IsSubstituted.
                        var quality = new QualityInfo(QualityIndicator.Good | QualityIndicator.IsSubstituted)
                        {
                            LimitState = LimitState.NoLimit
                        };

                        responseInfo = new ResponseInfo(dataId, timeStamp, quality);

                        var dataValue = GetDataValue(parameter);
                        if (dataValue != null)
                        {
                            responseInfo.DataValue = dataValue;
                        }
                        else // Should never go here
                        {
                            responseInfo.DataValue = null;
                            responseInfo.ErrorInfo = new DataAccessErrorInfo(DataAccessError.OtherError);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception during lookup or conversion becomes a Bad-quality OtherError
                // response carrying the exception message, so one failing id does not abort the
                // whole read.
                var quality = new QualityInfo(QualityIndicator.Bad)
                {
                    LimitState = LimitState.NoLimit
                };

                responseInfo = new ResponseInfo(readRequest.DataId, timeStamp, quality)
                {
                    DataValue = null,
                    ErrorInfo = new DataAccessErrorInfo(DataAccessError.OtherError)
                    {
                        Descriptor = exception.Message
                    }
                };
            }

            return responseInfo;
        }

        /// <summary>
        /// Wraps the typed value in the matching FDT value class; unmatched classes return null,
        /// which ReadParameter turns into an OtherError response.
        /// </summary>
        protected DataValue GetDataValue(OnlineParameter parameter)
        {
            DataValue dataValue = null;

            if (parameter is BoolOnlineParameter)
            {
                dataValue = new BooleanValue((((BoolOnlineParameter)parameter).Value));
            }
            else if (parameter is IntOnlineParameter)
            {
                dataValue = new IntValue(((IntOnlineParameter)parameter).Value);
            }
            else if (parameter is DoubleOnlineParameter)
            {
                dataValue = new DoubleValue(((DoubleOnlineParameter)parameter).Value);
            }
            else if (parameter is StringOnlineParameter)
            {
                dataValue = new StringValue(((StringOnlineParameter)parameter).Value);
            }
            else if (parameter is FloatOnlineParameter)
            {
                dataValue = new FloatValue(((FloatOnlineParameter)parameter).Value);
            }
            else if (parameter is ByteOnlineParameter)
            {
                dataValue = new ByteValue(((ByteOnlineParameter)parameter).Value);
            }
            else if (parameter is LongOnlineParameter)
            {
                dataValue = new LongValue(((LongOnlineParameter)parameter).Value);
            }
            else if (parameter is UIntOnlineParameter)
            {
                dataValue = new UIntValue(((UIntOnlineParameter)parameter).Value);
            }
            else if (parameter is ULongOnlineParameter)
            {
                dataValue = new ULongValue(((ULongOnlineParameter)parameter).Value);
            }
            else if (parameter is DateTimeOnlineParameter)
            {
                dataValue = new DateTimeValue(((DateTimeOnlineParameter)parameter).Value);
            }
            else if (parameter is TimeSpanOnlineParameter)
            {
                dataValue = new TimeSpanValue(((TimeSpanOnlineParameter)parameter).Value);
            }
            else if (parameter is BinaryByteArrayOnlineParameter)
            {
                dataValue = new BinaryByteArrayValue(((BinaryByteArrayOnlineParameter)parameter).Value);
            }
            else if (parameter is BinaryBitArrayOnlineParameter)
            {
                dataValue = new BinaryBitArrayValue(((BinaryBitArrayOnlineParameter)parameter).Value);
            }
            else if (parameter is EnumerationOnlineParameter)
            {
                dataValue = new EnumValue(GetEnumEntryValue(parameter as EnumerationOnlineParameter));
            }

            return dataValue;
        }

        /// <summary>
        /// Example: Value 2 with entries valued 1 and 2 gives an EnumEntry with index 2 and the
        /// translated caption of the second entry; if no entry has value 2, the label stays empty.
        /// </summary>
        protected EnumEntry GetEnumEntryValue(EnumerationOnlineParameter enumerationParameter)
        {
            var index = (UInt32)enumerationParameter.Value;
            string label = string.Empty;

            foreach (var enumEntry in enumerationParameter.Entries)
            {
                // The first entry with a matching value wins.
                if (enumEntry.Value == index)
                {
                    label = DeviceModel.TranslateToken(enumEntry.Caption);
                    break;
                }
            }

            return new EnumEntry(index, label);
        }

        /// <summary>
        /// Write the request parameters values to DTM Cache.
        /// </summary>
        protected FdtList<ResponseInfo> WriteParametersToDtm(IWorkingCopy workingCopy, FdtList<WriteRequest> writeRequests)
        {
            // One response per request in request order; values go only into the given working
            // copy, which Write commits later.
            var responseInfos = new FdtList<ResponseInfo>();

            foreach (var writeRequest in writeRequests)
            {
                var responseInfo = WriteParameter(workingCopy, writeRequest);
                responseInfos.Add(responseInfo);
            }

            return responseInfos;
        }

        protected void WriteParametersToDevice(
            IEnumerable<ParameterDescription> parameterDescriptions,
            ResourceToken description,
            ProgressCallback<FdtList<ResponseInfo>> progressCallback)
        {
            // The job reads and writes through a PhysicalDevice working copy of its own, not the
            // caller's working copy.
            var workingCopy = DeviceModel.OnlineDataset.CreateWorkingCopy(ValueSource.PhysicalDevice);
            var comJob = new CommunicationJob(DeviceModel, workingCopy, DtmOperationExecutionType.Synchronous, description);

            // Ids that no longer resolve to a writable value parameter are not sent, although the
            // caller already counted them as changed.
            foreach (var parameterDescription in parameterDescriptions)
            {
                var parameter = workingCopy.ParameterAccess.GetParameter(parameterDescription.Name) as OnlineValueParameter;
                if (parameter != null && parameter.IsWriteable)
                {
                    // The description, holding value text, unit and label, travels with the
                    // request as ParameterOriginalValue.
                    comJob.AddWriteRequest(new ParameterWriteRequest { ParameterId = parameterDescription.Name, ParameterOriginalValue = parameterDescription });
                }
            }
            // EndExecute follows immediately, so the method returns only after the job has run.
            IAsyncResult asyncResult = comJob.BeginExecute(null, (progressinfo, asyncstate) => WriteDataProgress(progressinfo, asyncstate, progressCallback), null);
            comJob.EndExecute(asyncResult);
        }

        /// <summary>
        /// Checks run in a fixed order: datatype match, writability, unchanged value, and only then
        /// is the value set; the first failing check decides the error. Returns null when the id
        /// does not resolve to an OnlineValueParameter.
        /// </summary>
        protected virtual ResponseInfo WriteParameter(IWorkingCopy workingCopy, WriteRequest writeRequest)
        {
            var dataId = writeRequest.DataId;
            var timeStamp = DateTime.Now;
            ResponseInfo responseInfo = null;

            try
            {
                var parameter = workingCopy.ParameterAccess.GetParameter(writeRequest.DataId) as OnlineValueParameter;
                if (parameter != null)
                {
                    // The response starts as Good with IsSubstituted; rejected requests keep that
                    // quality and are marked only through ErrorInfo and a null DataValue.
                    var quality = new QualityInfo(QualityIndicator.Good | QualityIndicator.IsSubstituted)
                    {
                        LimitState = LimitState.NoLimit
                    };

                    responseInfo = new ResponseInfo(dataId, timeStamp, quality);

                    if (!IsMatchedDataType(parameter, writeRequest.DataValue))
                    {
                        responseInfo.DataValue = null;
                        var errorInfo = string.Format("Data type of {0} is not matched with the datatype of write request Data value.", parameter.Id);
                        responseInfo.ErrorInfo = new DataAccessErrorInfo(DataAccessError.OtherError) { Descriptor = errorInfo };
                    }
                    else if (!parameter.IsWriteable)
                    {
                        responseInfo.DataValue = null;
                        var errorInfo = string.Format("The Parameter {0} is read only.", parameter.Id);
                        responseInfo.ErrorInfo = new DataAccessErrorInfo(DataAccessError.NotWriteable) { Descriptor = errorInfo };
                    }
                    else if (parameter.GetValue().Equals(writeRequest.DataValue.Value))
                    {
                        responseInfo.DataValue = null;
                        var errorInfo = string.Format("Parameter value of {0} is equal to write request Data value.", parameter.Id);
                        responseInfo.ErrorInfo = new DataAccessErrorInfo(DataAccessError.NotWriteable) { Descriptor = errorInfo };
                    }
                    else
                    {
                        // On success the response echoes the request's DataValue rather than
                        // reading the value back from the parameter.
                        SetDataValue(parameter, writeRequest.DataValue);
                        responseInfo.DataValue = writeRequest.DataValue;
                    }
                }
            }
            catch (Exception exception)
            {
                // An exception becomes Bad quality and OtherError with its message; having
                // ErrorInfo, this response is not written to the device.
                var quality = new QualityInfo(QualityIndicator.Bad)
                {
                    LimitState = LimitState.NoLimit
                };

                responseInfo = new ResponseInfo(dataId, timeStamp, quality)
                {
                    DataValue = null,
                    ErrorInfo = new DataAccessErrorInfo(DataAccessError.OtherError)
                    {
                        Descriptor = exception.Message
                    }
                };
            }

            return responseInfo;
        }

        /// <summary>
        /// Enumeration values are compared by the entry's Index cast to int; a DataValue whose
        /// Value is not an EnumEntry, or a parameter of an unlisted class, compares as not equal.
        /// </summary>
        protected bool IsValueEqual(OnlineValueParameter parameter, DataValue dataValue)
        {
            var equals = false;

            if (parameter is BoolOnlineParameter ||
                parameter is IntOnlineParameter ||
                parameter is DoubleOnlineParameter ||
                parameter is StringOnlineParameter ||
                parameter is FloatOnlineParameter ||
                parameter is ByteOnlineParameter ||
                parameter is LongOnlineParameter ||
                parameter is UIntOnlineParameter ||
                parameter is ULongOnlineParameter ||
                parameter is DateTimeOnlineParameter ||
                parameter is TimeSpanOnlineParameter ||
                parameter is BinaryByteArrayOnlineParameter ||
                parameter is BinaryBitArrayOnlineParameter)
            {
                equals = parameter.GetValue().Equals(dataValue.Value);
            }
            else if (parameter is EnumerationOnlineParameter)
            {
                var enumEntry = dataValue.Value as EnumEntry;
                if (enumEntry != null)
                {
                    equals = parameter.GetValue().Equals((int)enumEntry.Index);
                }
            }

            return equals;
        }

        /// <summary>
        /// Plain types pass the wrapped value straight to SetValue, while enumerations store the
        /// EnumEntry's Index. An enumeration value that is not an EnumEntry, or an unlisted
        /// parameter class, leaves the parameter unchanged without an error.
        /// </summary>
        protected void SetDataValue(OnlineValueParameter parameter, DataValue dataValue)
        {
            if (parameter is BoolOnlineParameter ||
                parameter is IntOnlineParameter ||
                parameter is DoubleOnlineParameter ||
                parameter is StringOnlineParameter ||
                parameter is FloatOnlineParameter ||
                parameter is ByteOnlineParameter ||
                parameter is LongOnlineParameter ||
                parameter is UIntOnlineParameter ||
                parameter is ULongOnlineParameter ||
                parameter is DateTimeOnlineParameter ||
                parameter is TimeSpanOnlineParameter ||
                parameter is BinaryByteArrayOnlineParameter ||
                parameter is BinaryBitArrayOnlineParameter)
            {
                parameter.SetValue(dataValue.Value);
            }
            else if (parameter is EnumerationOnlineParameter)
            {
                var enumEntry = dataValue.Value as EnumEntry;
                if (enumEntry != null)
                {
                    parameter.SetValue(enumEntry.Index);
                }
            }
        }

        /// <summary>
        /// Requires the DataValue class that GetDataValue produces for the parameter's class; a
        /// null dataValue or an unlisted parameter class returns false.
        /// </summary>
        protected bool IsMatchedDataType(OnlineParameter parameter, DataValue dataValue)
        {
            if (parameter is BoolOnlineParameter)
            {
                return (dataValue is BooleanValue);
            }

            if (parameter is EnumerationOnlineParameter)
            {
                return (dataValue is EnumValue);
            }

            if (parameter is IntOnlineParameter)
            {
                return (dataValue is IntValue);
            }

            if (parameter is DoubleOnlineParameter)
            {
                return (dataValue is DoubleValue);
            }

            if (parameter is StringOnlineParameter)
            {
                return (dataValue is StringValue);
            }

            if (parameter is FloatOnlineParameter)
            {
                return (dataValue is FloatValue);
            }

            if (parameter is ByteOnlineParameter)
            {
                return (dataValue is ByteValue);
            }

            if (parameter is LongOnlineParameter)
            {
                return (dataValue is LongValue);
            }

            if (parameter is UIntOnlineParameter)
            {
                return (dataValue is UIntValue);
            }

            if (parameter is ULongOnlineParameter)
            {
                return (dataValue is ULongValue);
            }

            if (parameter is DateTimeOnlineParameter)
            {
                return (dataValue is DateTimeValue);
            }

            if (parameter is TimeSpanOnlineParameter)
            {
                return (dataValue is TimeSpanValue);
            }

            if (parameter is BinaryByteArrayOnlineParameter)
            {
                return (dataValue is BinaryByteArrayValue);
            }

            if (parameter is BinaryBitArrayOnlineParameter)
            {
                return (dataValue is BinaryBitArrayValue);
            }

            return false;
        }

        /// <summary>
        /// Wraps text as a constant token, unlike T, which builds tokens with a module and a token
        /// name.
        /// </summary>
        protected ResourceToken C(string constant)
        {
            return new ResourceToken(constant);
        }

        /// <summary>
        /// Creates a language token without module.
        /// </summary>
        protected ResourceToken T(string token)
        {
            return new ResourceToken(String.Empty, token);
        }

        /// <summary>
        /// Creates a language token with module.
        /// </summary>
        protected ResourceToken T(string module, string token)
        {
            return new ResourceToken(module, token);
        }

        protected void InvokeDataInfoChanged(FdtList<IdReference> changedAccessbileData)
        {
            // The delegate is copied first so a handler removed on another thread after the null
            // check cannot cause a call on null; the DTM system tag is passed as sender.
            var handler = _dataInfoChanged;

            if (handler != null)
            {
                handler(_deviceModel.DtmComponent.RuntimeInformation.DtmSystemTag, changedAccessbileData);
            }
        }

        protected void InvokeModifiedInDeviceChanged(bool modifiedInDevice)
        {
            // Same copy-then-check pattern as InvokeDataInfoChanged.
            var handler = _modifiedInDeviceChanged;

            if (handler != null)
            {
                handler(_deviceModel.DtmComponent.RuntimeInformation.DtmSystemTag, modifiedInDevice);
            }
        }

        #endregion

        #region Private Methods

        void Initialize()
        {
            // Other dataset states skip loading and leave the state at its default.
            if (_deviceModel.DatasetState == DatasetState.NewlyCreated ||
                _deviceModel.DatasetState == DatasetState.Opened)
            {
                LoadDeviceDataState();
            }
        }

        bool IsErrorResponse(ResponseInfo responseInfo)
        {
            // Any ErrorInfo, including NotWriteable for unchanged values, marks the response as an
            // error.
            return (responseInfo.ErrorInfo != null);
        }

        /// <summary>
        /// Keeps the ids of error-free responses in response order.
        /// </summary>
        FdtList<IdReference> GetChangedAccessibleDataList(IEnumerable<ResponseInfo> responseInfos)
        {
            var changedAccessibleData = new FdtList<IdReference>();

            foreach (var responseInfo in responseInfos)
            {
                if (!IsErrorResponse(responseInfo))
                {
                    changedAccessibleData.Add(new IdReference(responseInfo.DataId));
                }
            }

            return changedAccessibleData;
        }

        IEnumerable<ParameterDescription> CreateParameterDescriptions(IEnumerable<IdReference> changedAccessbileData)
        {
            var parameterDescriptions = new List<ParameterDescription>();

            // The caller's working copy is not passed in; values here come from a new working copy
            // of the online dataset.
            var workingCopy = DeviceModel.OnlineDataset.CreateWorkingCopy();

            foreach (var accessibleData in changedAccessbileData)
            {
                var parameter = workingCopy.ParameterAccess.GetParameter(accessibleData.Id) as OnlineValueParameter;
                // Ids that do not resolve to a value parameter are dropped, so the result can be
                // shorter than the input.
                if (parameter != null)
                {
                    var parameterDescription = CreateParameterDescription(parameter);
                    parameterDescriptions.Add(parameterDescription);
                }
            }

            return parameterDescriptions;
        }

        ParameterDescription CreateParameterDescription(OnlineValueParameter onlineParameter)
        {
            var name = onlineParameter.Id;

            // An insecure value is described as a question mark instead of its text.
            var value = onlineParameter.IsInsecure ? "?" : onlineParameter.GetValue().ToString();

            // Unit and label go through ResourceProvider.TranslateToken, whereas the data-info
            // methods use DeviceModel.TranslateToken.
            var unit = DeviceModel.ResourceProvider.TranslateToken(onlineParameter.Unit);

            var description = DeviceModel.ResourceProvider.TranslateToken(onlineParameter.Label);

            return new ParameterDescription(name, value, unit) { Descriptor = description };
        }

        private void ReadDataProgress(ProgressInfo progressinfo, object asyncstate, ProgressCallback<FdtList<ResponseInfo>> progressCallback)
        {
            // Forwards only when both the job's report and the caller's callback exist, keeping
            // percent and message and passing the job's async state through.
            if (progressinfo != null && progressCallback != null)
            {
                var progress = new ProgressInfo<FdtList<ResponseInfo>>(progressinfo.PercentComplete)
                {
                    Message = progressinfo.Message
                };
                progressCallback(progress, asyncstate);
            }
        }

        /// <summary>
        /// Same forwarding as ReadDataProgress, used for the device write job.
        /// </summary>
        private void WriteDataProgress(ProgressInfo progressinfo, object asyncstate, ProgressCallback<FdtList<ResponseInfo>> progressCallback)
        {
            if (progressinfo != null && progressCallback != null)
            {
                var progress = new ProgressInfo<FdtList<ResponseInfo>>(progressinfo.PercentComplete)
                {
                    Message = progressinfo.Message
                };
                progressCallback(progress, asyncstate);
            }
        }

        private void LoadDeviceDataState()
        {
            // Missing saved data leaves the field unchanged.
            var saveData = PersistHelper.LoadPersistentData(_deviceModel.DtmComponent.Dataset, DeviceDatasetState);
            if (saveData != null)
            {
                // Decodes the first four bytes as the int that SaveDeviceDataState wrote, in
                // BitConverter's machine byte order.
                _modifiedInDevice = (ModificationInDevice)BitConverter.ToInt32(saveData, 0);
            }
        }

        private void SaveDeviceDataState()
        {
            // The enum is stored as its int value in four bytes, the layout LoadDeviceDataState
            // reads back.
            var saveData = BitConverter.GetBytes((int)ModifiedInDevice);
            PersistHelper.SavePersistentData(_deviceModel.DtmComponent.Dataset, DeviceDatasetState, saveData, true);
        }

        #endregion
    }
}
