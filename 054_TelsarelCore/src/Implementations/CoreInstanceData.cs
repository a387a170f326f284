/*
 * Serves a DTM's instance data through the asynchronous Begin/Cancel/End pattern. Each Begin call
 * queues private work on a short-running thread via the component's DtmOperation, and the matching
 * End call returns its result. The list of data items comes from the core data properties, while
 * values are stored as ASCII bytes in the component's dataset and exchanged as strings. A write
 * runs in one dataset transaction and raises DataValueChanged for all written ids. It then marks
 * the instance as modified, which raises ModifiedInDtmChanged.
 */
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Datatypes;
using Cynorix.Dtm.DataAccess;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.Implementations
{
    public class CoreInstanceData : IInstanceData
    {
        private readonly ICoreDeviceModel _coreDeviceModel;

        /// <summary>
        /// Backing field for ModifiedInDtm; it is set only through the property so that the change
        /// event is raised.
        /// </summary>
        private ModificationInDtm _modifiedInDtm;

        public CoreInstanceData(ICoreDeviceModel coreDeviceModel)
        {
            _coreDeviceModel = coreDeviceModel;
        }

        public IAsyncResult BeginGetDataInfo(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // GetDataInfo already has the (context, token) signature the operation expects, so it
            // is passed directly; the progress callback is not used.
            return _coreDeviceModel.DtmComponent.DtmOperation.Execute(
                GetDataInfo, callback, asyncState, DtmOperationExecutionType.Thread, DtmOperationThreadType.ShortRunningThread, "BeginGetDataInfo", "BeginGetDataInfo");
        }

        public void CancelGetDataInfo(IAsyncResult asyncResult)
        {
            Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperation.Cancel(asyncResult);
        }

        public DataInfo EndGetDataInfo(IAsyncResult asyncResult)
        {
            // Returns what GetDataInfo built, so it must be given the IAsyncResult from
            // BeginGetDataInfo.
            return Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperation<DataInfo>.End(asyncResult);
        }

        public IAsyncResult BeginRead(FdtList<ReadRequest> readRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            return _coreDeviceModel.DtmComponent.DtmOperation.Execute(
                (context, token) => Read(readRequests), callback, asyncState, DtmOperationExecutionType.Thread, DtmOperationThreadType.ShortRunningThread, "BeginRead", "BeginRead");
        }

        public void CancelRead(IAsyncResult asyncResult)
        {
            Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperation.Cancel(asyncResult);
        }

        public FdtList<ResponseInfo> EndRead(IAsyncResult asyncResult)
        {
            // May return null, because Read catches its own exceptions, logs them and returns
            // null.
            return Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperation<FdtList<ResponseInfo>>.End(asyncResult);
        }

        public IAsyncResult BeginWrite(FdtList<WriteRequest> writeRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            // As for reads, progress is never reported.
            return _coreDeviceModel.DtmComponent.DtmOperation.Execute(
                (context, token) => Write(writeRequests), callback, asyncState, DtmOperationExecutionType.Thread, DtmOperationThreadType.ShortRunningThread, "BeginWrite", "BeginWrite");
        }

        public void CancelWrite(IAsyncResult asyncResult)
        {
            Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperation.Cancel(asyncResult);
        }

        public FdtList<ResponseInfo> EndWrite(IAsyncResult asyncResult)
        {
            return Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperation<FdtList<ResponseInfo>>.End(asyncResult);
        }

        public event DataInfoChangedEventHandler DataInfoChanged;
        /// <summary>
        /// The setter raises ModifiedInDtmChanged on every assignment, even when the value does not
        /// change. It passes the DTM's system tag and a flag that is true only for Modified.
        /// </summary>
        public ModificationInDtm ModifiedInDtm
        {
            get => _modifiedInDtm;

            set
            {
                _modifiedInDtm = value;
                ModifiedInDtmChanged?.Invoke(_coreDeviceModel.DtmComponent.RuntimeInformation.DtmSystemTag, _modifiedInDtm == ModificationInDtm.Modified);
            }
        }

        public event ModifiedInDtmChangedEventHandler ModifiedInDtmChanged;
        public event DataInfoChangedEventHandler DataValueChanged;

        #region private stuff

        private static readonly ICoreLogger Logger = LogManager<CoreInstanceData>.GetLogger();

        /// <summary>
        /// Builds one Data entry per core data property, keyed by the property's key. Each entry
        /// takes its name, label and access flags from the property's DataItem and gets a new,
        /// empty DatatypeInfo. An empty property set yields an empty item list.
        /// </summary>
        private DataInfo GetDataInfo(DtmOperationContext context, DtmOperationCancellationToken cancellationToken)
        {
            var dataInfo = new DataInfo
                           {
                               DeviceDataItems = new FdtList<DataItem>()
                           };

            _coreDeviceModel.CoreData.CoreDataProperties.ForEach(
                                                                 c =>
                                                                 {
                                                                     dataInfo.DeviceDataItems.Add(new Data(c.Key, c.Value.DataItem.Name, c.Value.DataItem.Label, c.Value.DataItem.IsReadable, c.Value.DataItem.IsWritable, new DatatypeInfo()));
                                                                 }
                                                                );
            return dataInfo;
        }

        private FdtList<ResponseInfo> Read(IEnumerable<ReadRequest> readRequests)
        {
            try
            {
                FdtList<ResponseInfo> responseInfo = new FdtList<ResponseInfo>();
                Fdt.Frame.Storage.IDataset dataset = _coreDeviceModel.DtmComponent.Dataset;
                // A request whose DataId is not in the dataset gets no response entry at all, so
                // the result can be shorter than the request list. Each stored byte array is
                // decoded as ASCII into a StringValue, stamped with local time and marked with
                // Good quality.
                responseInfo.AddRange(
                                      readRequests.Where(request => dataset.InstanceData.ContainsKey(request.DataId))
                                                  .Select(
                                                          request => new ResponseInfo(
                                                                                      request.DataId, DateTime.Now, new QualityInfo(QualityIndicator.Good)
                                                                                     )
                                                             {
                                                                 DataValue = new StringValue(Encoding.ASCII.GetString(dataset.InstanceData[request.DataId].ReadData()))
                                                             }
                                                         )
                                     );
                return responseInfo;
            }
            catch (Exception e)
            {
                Logger.Error(e, nameof(Read));
                return null;
            }
        }

        private FdtList<ResponseInfo> Write(IReadOnlyCollection<WriteRequest> writeRequests)
        {
            try
            {
                var response = new FdtList<ResponseInfo>();
                Fdt.Frame.Storage.IDataset dataset = _coreDeviceModel.DtmComponent.Dataset;
                // All entries are written inside one transaction. DataValueChanged is raised once
                // from within it, after the loop, and lists every written id in request order.
                dataset.ExecuteTransaction(() =>
                                           {
                                               var dataIds = new FdtList<IdReference>();
                                               foreach (var request in writeRequests)
                                               {
                                                   if (!dataset.InstanceData.ContainsKey(request.DataId))
                                                   {
                                                       // An unknown id is first added with a null entry so
                                                       // the indexer below can write to it; writing to an
                                                       // existing id overwrites its value.
                                                       dataset.InstanceData.Add(request.DataId, null);
                                                   }

                                                   // The value is stored as the ASCII bytes of its
                                                   // ToString text, which is the form Read decodes back
                                                   // into a StringValue.
                                                   dataset.InstanceData[request.DataId].WriteData(Encoding.ASCII.GetBytes(request.DataValue.Value.ToString()));
                                                   // The response echoes the requested value instead of
                                                   // reading it back from the dataset.
                                                   response.Add(new ResponseInfo(request.DataId, DateTime.Now, new QualityInfo(QualityIndicator.Good))
                                                                {
                                                                    DataValue = request.DataValue
                                                                }
                                                               );
                                                   dataIds.Add(new IdReference(request.DataId));
                                               }

                                               DataValueChanged?.Invoke(_coreDeviceModel.DtmComponent.RuntimeInformation.DtmSystemTag, dataIds);
                                           }
                                          );
                // Reached only when the transaction returned without throwing. On an exception the
                // instance is not marked modified, and the method logs and returns null instead of
                // a list.
                ModifiedInDtm = ModificationInDtm.Modified;
                return response;
            }
            catch (Exception e)
            {
                Logger.Error(e, nameof(Write));
                return null;
            }
        }

        #endregion
    }
}
