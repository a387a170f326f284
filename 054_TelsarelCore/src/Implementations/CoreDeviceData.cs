/*
 * Exposes device parameters through the asynchronous Begin/End/Cancel pattern, with reads and
 * writes queued as DTM operations that each block on an exchange with the device. A read fetches
 * all readable parameters from the device, then answers only requested ids found in the core data
 * properties. A write stores the new values in those properties, sends all writable parameters,
 * marks the device as modified and reads the written ids back.
 */
using Fdt;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Datatypes;
using Cynorix.Dtm.DataAccess;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.Implementations
{
    public class CoreDeviceData : IDeviceData
    {
        #region Private Fields

        private readonly ICoreDeviceModel _coreDeviceModel;
        private ModificationInDevice _modificationInDevice;

        #endregion

        #region Public Constructors

        public CoreDeviceData(ICoreDeviceModel coreDeviceModel)
            => _coreDeviceModel = coreDeviceModel;

        #endregion

        #region Public Methods

        public IAsyncResult BeginGetDataInfo(ProgressCallback progress, AsyncCallback callback, object asyncState)
            => _coreDeviceModel.InstanceData.BeginGetDataInfo(progress, callback, asyncState);

        public void CancelGetDataInfo(IAsyncResult asyncResult) => DtmOperation.Cancel(asyncResult);

        public DataInfo EndGetDataInfo(IAsyncResult asyncResult) => DtmOperation<DataInfo>.End(asyncResult);

        /// <summary>
        /// EndRead hands back whatever Read returned, which is null whenever Read caught a failure.
        /// </summary>
        public IAsyncResult BeginRead(FdtList<ReadRequest> readRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState)
            => _coreDeviceModel.DtmComponent.DtmOperation.Execute((context, token) => Read(readRequests), callback, asyncState, executionType: DtmOperationExecutionType.Queued);

        public void CancelRead(IAsyncResult asyncResult) => DtmOperation.Cancel(asyncResult);

        public FdtList<ResponseInfo> EndRead(IAsyncResult asyncResult) => DtmOperation<FdtList<ResponseInfo>>.End(asyncResult);

        public IAsyncResult BeginWrite(FdtList<WriteRequest> writeRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState)
            => _coreDeviceModel.DtmComponent.DtmOperation.Execute((context, token) => Write(writeRequests), callback, asyncState, executionType: DtmOperationExecutionType.Queued);

        public void CancelWrite(IAsyncResult asyncResult) => DtmOperation.Cancel(asyncResult);

        public FdtList<ResponseInfo> EndWrite(IAsyncResult asyncResult) => DtmOperation<FdtList<ResponseInfo>>.End(asyncResult);

        #endregion

        #region Public Events

        public event DataInfoChangedEventHandler DataInfoChanged;

        #endregion

        #region Public Properties

        /// <summary>
        /// The setter raises ModifiedInDeviceChanged on every assignment, even an unchanged one,
        /// passing the DTM system tag and true only for Modified.
        /// </summary>
        public ModificationInDevice ModifiedInDevice
        {
            get { return _modificationInDevice; }
            set
            {
                _modificationInDevice = value;
                ModifiedInDeviceChanged?.Invoke(_coreDeviceModel.DtmComponent.RuntimeInformation.DtmSystemTag, _modificationInDevice == ModificationInDevice.Modified);
            }
        }

        public event ModifiedInDeviceChangedEventHandler ModifiedInDeviceChanged;

        #endregion

        #region Private Methods

        private FdtList<ResponseInfo> Read(System.Collections.Generic.IEnumerable<ReadRequest> readRequests)
        {
            try
            {
                var responses = new FdtList<ResponseInfo>();

                // The same frame object goes to the device read and is inspected afterwards, which
                // is how a failed read becomes visible.
                var frameData = _coreDeviceModel.CoreData.GetParameterDataIdAndValues(Filter.ReadableOnly);
                var ioResources = _coreDeviceModel.OnlineOperations.BeginReadDataFromDevice((info, state) => { }, ar => { }, frameData);
                // Wait blocks until EndReadDataFromDevice completes; an error from it arrives
                // wrapped in an AggregateException and lands in the catch below.
                Task.Factory.FromAsync(ioResources, _coreDeviceModel.OnlineOperations.EndReadDataFromDevice).Wait();
                // A failed device read leaves ParameterDetails null.
                if (frameData.ParameterDetails == null)
                    throw new Exception("Read data error");

                // Requested ids missing from CoreDataProperties are dropped, not reported, so
                // requests for A and X where only A exists give one response; each carries the
                // stored string, Good quality and the local time.
                responses.AddRange(readRequests.Where(request => _coreDeviceModel.CoreData.CoreDataProperties.ContainsKey(request.DataId))
                                               .Select(request => new ResponseInfo(request.DataId, DateTime.Now, new QualityInfo(QualityIndicator.Good)) { DataValue = new StringValue(_coreDeviceModel.CoreData.CoreDataProperties[request.DataId].Value) }));

                return responses;
            }
            catch (Exception exception)
            {
                Logger.Error(exception, nameof(Read));
                // Any failure, including one while building responses, yields null rather than a
                // partial list.
                return null;
            }
        }

        private FdtList<ResponseInfo> Write(IReadOnlyCollection<WriteRequest> writeRequests)
        {
            var earlierValues = new Dictionary<string, string>();
            try
            {
                // Throws KeyNotFoundException for a DataId missing from CoreDataProperties before
                // any value is assigned; on any failure the catch puts the earlier values back.
                writeRequests.ForEach(w => earlierValues[w.DataId] = _coreDeviceModel.CoreData.CoreDataProperties[w.DataId].Value);
                // With a duplicate DataId the last request's value wins, while the snapshot keeps
                // the value from before the first.
                writeRequests.ForEach(w => _coreDeviceModel.CoreData.CoreDataProperties[w.DataId].Value = Convert.ToString(w.DataValue.Value));

                var frameData = _coreDeviceModel.CoreData.GetParameterDataIdAndValues(Filter.WritableOnly);
                var ioResources = _coreDeviceModel.OnlineOperations.BeginWriteDataToDevice((info, state) => { }, ar => { }, frameData);
                Task.Factory.FromAsync(ioResources, _coreDeviceModel.OnlineOperations.EndWriteDataToDevice).Wait();
                // A failed device write leaves ParameterDetails null.
                if (frameData.ParameterDetails == null)
                    throw new Exception("Write data error");

                var readRequests = new FdtList<ReadRequest>();
                readRequests.AddRange(writeRequests.Select(w => new ReadRequest(w.DataId)));

                // Reached only after the device write succeeded, so a failed write leaves the flag
                // and its event untouched.
                ModifiedInDevice = ModificationInDevice.Modified;

                // The result comes from a fresh device read of the written ids; Read handles its
                // own failures and returns null, so a failed read-back reaches the caller as null
                // without the catch below restoring earlier values.
                return Read(readRequests);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, nameof(Write));
                // When the snapshot step threw, the ids it had already recorded still hold their
                // unchanged values, so restoring them leaves those values as they were.
                earlierValues.ForEach(e => _coreDeviceModel.CoreData.CoreDataProperties[e.Key].Value = e.Value);
                return null;
            }
        }

        #endregion

        #region Private Static Fields

        private static readonly ICoreLogger Logger = LogManager<CoreDeviceData>.GetLogger();

        #endregion
    }
}
