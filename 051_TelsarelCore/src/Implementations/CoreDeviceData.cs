using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Datatypes;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.DataAccess;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.Implementations
{
    /// <summary>
    /// Default implementation for <see cref="IDeviceData" />.
    /// </summary>
    /// <seealso cref="Fdt.Dtm.DataAccess.IDeviceData" />
    public class CoreDeviceData : IDeviceData
    {
        #region Fields

        /// <summary>
        /// The logger
        /// </summary>
        private static readonly ICoreLogger Logger = LogManager<CoreDeviceData>.GetLogger();

        /// <summary>
        /// The core device model
        /// </summary>
        private readonly ICoreDeviceModel _coreDeviceModel;

        /// <summary>
        /// The modification in device
        /// </summary>
        private ModificationInDevice _modificationInDevice;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CoreDeviceData"/> class.
        /// </summary>
        /// <param name="coreDeviceModel">The core device model.</param>
        public CoreDeviceData(ICoreDeviceModel coreDeviceModel)
        {
            _coreDeviceModel = coreDeviceModel;
        }

        #endregion Constructors

        #region IData

        /// <summary>
        /// Starts an asynchronous request that reads information about the device data.
        /// </summary>
        /// <param name="progress">The callback to inform about the progress of the request.</param>
        /// <param name="callback">The callback to inform about the completion of the request.</param>
        /// <param name="asyncState">A user defined object passed to the callback.</param>
        /// <returns>
        /// An IAsyncResult that represents the asynchronous request.
        /// </returns>
        public IAsyncResult BeginGetDataInfo(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Data info is served by the instance data object, which must implement IData; the
            // cast throws otherwise.
            return _coreDeviceModel.InstanceData.BeginGetDataInfo(progress, callback, asyncState);
        }

        /// <summary>
        /// Cancel get data info asnyc.
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        public void CancelGetDataInfo(IAsyncResult asyncResult)
        {
            DtmOperation.Cancel(asyncResult);
        }

        /// <summary>
        /// Ends an asynchronous request to get the data info information.
        /// </summary>
        /// <param name="asyncResult">The IAsyncResult that represents the asynchronous request to get information.</param>
        /// <returns>The asynchronous result.</returns>
        public DataInfo EndGetDataInfo(IAsyncResult asyncResult)
        {
            return DtmOperation<DataInfo>.End(asyncResult);
        }

        #endregion IData

        #region IDeviceData

        /// <summary>
        /// Begins the read.
        /// </summary>
        /// <param name="readRequests">The read requests.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the asynchronous.</param>
        /// <returns>
        /// An IAsyncResult that represents the asynchronous read operation.
        /// </returns>
        public IAsyncResult BeginRead(FdtList<ReadRequest> readRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            // The progress argument is not passed on; the request runs inside the component's
            // operation queue.
            return _coreDeviceModel.DtmComponent.DtmOperation.Execute((context, token) => Read(readRequests), callback, asyncState);
        }

        /// <summary>
        /// Cancel read asnyc.
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        public void CancelRead(IAsyncResult asyncResult)
        {
            DtmOperation.Cancel(asyncResult);
        }

        /// <summary>
        /// Ends an asynchronous read operation.
        /// </summary>
        /// <param name="asyncResult">The asynchronous result that should be terminated.</param>
        /// <returns>
        /// A <see cref="T:Fdt.FdtList`1" />. The list contains the request responses and is null if
        /// an error occurred or if the read operation was canceled.
        /// </returns>
        public FdtList<ResponseInfo> EndRead(IAsyncResult asyncResult)
        {
            return DtmOperation<FdtList<ResponseInfo>>.End(asyncResult);
        }

        /// <summary>
        /// Begins the write.
        /// </summary>
        /// <param name="writeRequests">The write requests.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the asynchronous.</param>
        /// <returns>
        /// An IAsyncResult that represents the asynchronous write operation.
        /// </returns>
        public IAsyncResult BeginWrite(FdtList<WriteRequest> writeRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            // As with BeginRead, progress is not forwarded to Execute.
            return _coreDeviceModel.DtmComponent.DtmOperation.Execute((context, token) => Write(writeRequests), callback, asyncState);
        }

        /// <summary>
        /// Cancel write asnyc.
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        public void CancelWrite(IAsyncResult asyncResult)
        {
            DtmOperation.Cancel(asyncResult);
        }

        /// <summary>
        /// Ends an asynchronous write operation.
        /// </summary>
        /// <param name="asyncResult">The asynchronous result that should be terminated.</param>
        /// <returns>
        /// A <see cref="T:Fdt.FdtList`1" />. The list contains the request responses and is null if
        /// an error occurred or if the write operation was canceled.
        /// </returns>
        public FdtList<ResponseInfo> EndWrite(IAsyncResult asyncResult)
        {
            return DtmOperation<FdtList<ResponseInfo>>.End(asyncResult);
        }

        #endregion IDeviceData

        #region Events

        /// <summary>
        /// Occurs when [data information changed].
        /// </summary>
        public event DataInfoChangedEventHandler DataInfoChanged;

        #endregion Events

        #region Properties

        /// <summary>
        /// Sets or inform the DTM if device data is newer compared to instance data.
        /// </summary>
        public ModificationInDevice ModifiedInDevice
        {
            get { return _modificationInDevice; }
            set
            {
                _modificationInDevice = value;
                // Subscribers receive the DTM system tag and a flag that is true only for
                // ModificationInDevice.ToDevice; every other value, including a repeat of the same
                // value, raises the event with false or the same flag again.
                ModifiedInDeviceChanged?.Invoke(_coreDeviceModel.DtmComponent.RuntimeInformation.DtmSystemTag, _modificationInDevice == ModificationInDevice.ToDevice);
            }
        }

        /// <summary>
        /// Occurs when [modified in device changed].
        /// </summary>
        public event ModifiedInDeviceChangedEventHandler ModifiedInDeviceChanged;

        #endregion Properties

        #region Methods

        /// <summary>
        /// Reads the specified read requests.
        /// </summary>
        /// <param name="readRequests">The read requests.</param>
        /// <returns>FdtList&lt;ResponseInfo&gt;.</returns>
        private FdtList<ResponseInfo> Read(IEnumerable<ReadRequest> readRequests)
        {
            try
            {
                var responseInfos = new FdtList<ResponseInfo>();

                // Read data from device.
                Task.Factory.FromAsync(_coreDeviceModel.OnlineOperations.BeginReadDataFromDevice(
                    (info, state) => { },
                    ar => { },
                    _coreDeviceModel.CoreData),
                    _coreDeviceModel.OnlineOperations.EndReadDataFromDevice).Wait();

                // Requests whose DataId is not a known parameter are silently dropped, so the
                // response list can be shorter than the request list, and empty for empty input.
                responseInfos.AddRange(readRequests.Where(request => _coreDeviceModel.CoreData.CoreDataProperties.ContainsKey(request.DataId)).Select(request => new ResponseInfo(request.DataId, DateTime.Now, new QualityInfo(QualityIndicator.Good))
                {
                    DataValue = new StringValue(_coreDeviceModel.CoreData.CoreDataProperties[request.DataId].Value)
                }));

                return responseInfos;
            }
            catch (Exception ex)
            {
                // Any failure, including one from the device read, is logged and turned into null,
                // which EndRead hands to the caller as the error result.
                Logger.Error(ex, nameof(Read));
                return null;
            }
        }

        /// <summary>
        /// Writes the specified write requests.
        /// </summary>
        /// <param name="writeRequests">The write requests.</param>
        /// <returns>FdtList&lt;ResponseInfo&gt;.</returns>
        private FdtList<ResponseInfo> Write(IReadOnlyCollection<WriteRequest> writeRequests)
        {
            var earlierValues = new Dictionary<string, string>();
            try
            {
                // Values are stored as strings through Convert.ToString before the device write,
                // so the device receives the updated parameter set; an unknown DataId throws here,
                // before any value is assigned, and the whole write returns null with nothing sent.
                writeRequests.ForEach(w => earlierValues[w.DataId] = _coreDeviceModel.CoreData.CoreDataProperties[w.DataId].Value);
                writeRequests.ForEach(w => _coreDeviceModel.CoreData.CoreDataProperties[w.DataId].Value = Convert.ToString(w.DataValue.Value));

                // Write data to device.
                Task.Factory.FromAsync(_coreDeviceModel.OnlineOperations.BeginWriteDataToDevice(
                        (info, state) => { },
                        ar => { },
                        _coreDeviceModel.CoreData),
                    _coreDeviceModel.OnlineOperations.EndWriteDataToDevice).Wait();

                // The response is built by reading back the written ids, so the caller sees the
                // values as stored after the device round trip rather than the requested values.
                var readRequests = new FdtList<ReadRequest>();
                readRequests.AddRange(writeRequests.Select(w => new ReadRequest(w.DataId)));
                // The device is marked as changed before the read-back, so the flag is raised even
                // if the following read fails and this method returns null.
                ModifiedInDevice = ModificationInDevice.ToDevice;
                // This read-back performs a second full device read, so one write costs a write
                // and a read of the whole parameter set.
                return Read(readRequests);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, nameof(Write));
                earlierValues.ForEach(e => _coreDeviceModel.CoreData.CoreDataProperties[e.Key].Value = e.Value);
                return null;
            }
        }

        #endregion Methods
    }
}
