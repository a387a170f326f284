/*
 * Lists the device's data items and serves client reads and writes against the instance data of
 * the DTM dataset. Each Begin call hands its work to the component's DtmOperation executor as an
 * ExclusiveSync, Background operation. The matching End call gets the result through
 * DtmOperation<T>.End, and each Cancel goes through DtmOperation.Cancel. Values are kept as ASCII
 * bytes: a write encodes the value's text, and a read decodes the stored bytes into a StringValue.
 * A successful write raises DataValueChanged for the written ids and then sets ModifiedInDtm,
 * whose setter raises ModifiedInDtmChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Fdt;
using Cynorix.Datatypes;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.DataAccess;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.Implementations
{
    /// <summary>
    /// This is the central part of the DTM codebase, which provides all the device data,
    /// and also handles any client requests to read or write data in the DTM.
    /// </summary>
    public class CoreInstanceData : IInstanceData
    {
        private static readonly ICoreLogger Logger = LogManager<CoreInstanceData>.GetLogger();

        private readonly ICoreDeviceModel _coreDeviceModel;
        /// <summary>
        /// Backing field for ModifiedInDtm; it starts at the enum's default value and is set only
        /// through the property, so that the change event fires.
        /// </summary>
        private ModificationInDtm _modifiedInDtm;

        /// <summary>
        /// Create a new <see cref="CoreInstanceData"/> instance.
        /// </summary>
        /// <param name="coreDeviceModel">The dtm's device model.</param>
        public CoreInstanceData(ICoreDeviceModel coreDeviceModel)
        {
            _coreDeviceModel = coreDeviceModel;
        }

        #region GetDataInfo

        /// <inheritdoc />
        public IAsyncResult BeginGetDataInfo(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // The progress callback is not forwarded; only the completion callback and state reach
            // the executor.
            return _coreDeviceModel.DtmComponent.DtmOperation.Execute(GetDataInfo, callback, asyncState, DtmOperationExecutionType.ExclusiveSync, DtmOperationThreadType.Background, "BeginGetDataInfo", "BeginGetDataInfo");
        }

        /// <inheritdoc />
        public void CancelGetDataInfo(IAsyncResult asyncResult)
        {
            DtmOperation.Cancel(asyncResult);
        }

        /// <inheritdoc />
        public DataInfo EndGetDataInfo(IAsyncResult asyncResult)
        {
            return DtmOperation<DataInfo>.End(asyncResult);
        }

        private DataInfo GetDataInfo(DtmOperationContext context, DtmOperationCancellationToken cancellationToken)
        {
            var dataInfo = new DataInfo
            {
                DeviceDataItems = new FdtList<DataItem>()
            };

            // Adds one Data entry per core data property, keyed by the dictionary key. Name, label
            // and the read and write flags are copied from its DataItem, and every item gets an
            // empty DatatypeInfo.
            _coreDeviceModel.CoreData.CoreDataProperties.ForEach(c =>
                dataInfo.DeviceDataItems.Add(new Data(c.Key, c.Value.DataItem.Name, c.Value.DataItem.Label, c.Value.DataItem.IsReadable, c.Value.DataItem.IsWritable, new Cynorix.Datatypes.DatatypeInfo()))
            );

            return dataInfo;
        }

        #endregion GetDataInfo

        #region Read

        /// <inheritdoc />
        public IAsyncResult BeginRead(FdtList<ReadRequest> readRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            // The completion callback is passed on; the caller gets the result through EndRead.
            return _coreDeviceModel.DtmComponent.DtmOperation.Execute((context, token) => Read(readRequests), callback, asyncState, DtmOperationExecutionType.ExclusiveSync, DtmOperationThreadType.Background, "BeginRead", "BeginRead");
        }

        /// <inheritdoc />
        public void CancelRead(IAsyncResult asyncResult)
        {
            DtmOperation.Cancel(asyncResult);
        }

        /// <inheritdoc />
        public FdtList<ResponseInfo> EndRead(IAsyncResult asyncResult)
        {
            return DtmOperation<FdtList<ResponseInfo>>.End(asyncResult);
        }

        private FdtList<ResponseInfo> Read(IEnumerable<ReadRequest> readRequests)
        {
            try
            {
                var response = new FdtList<ResponseInfo>();

                var dataset = _coreDeviceModel.DtmComponent.Dataset;
                // Only ids already present in the dataset get a response, so unknown ids are
                // dropped and the result can be shorter than the request list. Each value is the
                // stored bytes decoded as ASCII, stamped with the current local time and a good
                // quality.
                response.AddRange(readRequests
                    .Where(request => dataset.InstanceData.ContainsKey(request.DataId))
                    .Select(request => new ResponseInfo(request.DataId, DateTime.Now, new QualityInfo(QualityIndicator.GoodWithNoStatusInformation))
                    {
                        DataValue = new StringValue(Encoding.ASCII.GetString(dataset.InstanceData[request.DataId].ReadData()))
                    }));

                return response;
            }
            catch (Exception ex)
            {
                // Any failure is logged and turned into a null result, so EndRead returns null
                // instead of the partial list.
                Logger.Error(ex);
                return null;
            }
        }

        #endregion Read

        #region Write

        /// <inheritdoc />
        public IAsyncResult BeginWrite(FdtList<WriteRequest> writeRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            // The callback is passed on here too; the result is read through
            // EndWrite.
            return _coreDeviceModel.DtmComponent.DtmOperation.Execute((context, token) => Write(writeRequests), callback, asyncState, DtmOperationExecutionType.ExclusiveSync, DtmOperationThreadType.Background, "BeginWrite", "BeginWrite");
        }

        /// <inheritdoc />
        public void CancelWrite(IAsyncResult asyncResult)
        {
            DtmOperation.Cancel(asyncResult);
        }

        /// <inheritdoc />
        public FdtList<ResponseInfo> EndWrite(IAsyncResult asyncResult)
        {
            return DtmOperation<FdtList<ResponseInfo>>.End(asyncResult);
        }

        private FdtList<ResponseInfo> Write(IReadOnlyCollection<WriteRequest> writeRequests)
        {
            try
            {
                var response = new FdtList<ResponseInfo>();
                var dataset = _coreDeviceModel.DtmComponent.Dataset;

                // All writes and the DataValueChanged notification run in one dataset transaction.
                // The notification lists the written ids in request order and is raised even for
                // an empty request list.
                dataset.ExecuteTransaction(() =>
                {
                    var changedData = new FdtList<IdReference>();

                    foreach (var writeRequest in writeRequests)
                    {
                        // Unlike Read, an unknown id is created before writing, so every request
                        // that succeeds gets a response echoing its value.
                        if (!dataset.InstanceData.ContainsKey(writeRequest.DataId))
                        {
                            dataset.InstanceData.Add(writeRequest.DataId);
                        }

                        // Stores the ASCII bytes of the value's text. For example, a value whose
                        // text is 42 becomes the two bytes 0x34 0x32, and a later Read returns the
                        // string 42. A null DataValue throws and makes the whole write return
                        // null.
                        dataset.InstanceData[writeRequest.DataId].WriteData(Encoding.ASCII.GetBytes(writeRequest.DataValue.Value.ToString()));

                        response.Add(new ResponseInfo(writeRequest.DataId, DateTime.Now, new QualityInfo(QualityIndicator.GoodWithNoStatusInformation))
                        {
                            DataValue = writeRequest.DataValue
                        });

                        changedData.Add(new IdReference(writeRequest.DataId));
                    }

                    DataValueChanged?.Invoke(_coreDeviceModel.DtmComponent.RuntimeInformation.DtmSystemTag, changedData);
                });

                // Reached only after the transaction returns, so a throwing write leaves the flag
                // unchanged.
                ModifiedInDtm = ModificationInDtm.ModifiedInDtm;
                return response;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        #endregion Write

        #region Events

        /// <inheritdoc />
        public event DataInfoChangedEventHandler DataInfoChanged;

        /// <inheritdoc />
        public ModificationInDtm ModifiedInDtm
        {
            get => _modifiedInDtm;
            set
            {
                _modifiedInDtm = value;
                // Fires on every assignment, even when the value is unchanged, and passes true
                // only for ModifiedInDtm.
                ModifiedInDtmChanged?.Invoke(_coreDeviceModel.DtmComponent.RuntimeInformation.DtmSystemTag, _modifiedInDtm == ModificationInDtm.ModifiedInDtm);
            }
        }

        /// <inheritdoc />
        public event ModifiedInDtmChangedEventHandler ModifiedInDtmChanged;

        /// <inheritdoc />
        public event DataInfoChangedEventHandler DataValueChanged;
        #endregion Events
    }
}
