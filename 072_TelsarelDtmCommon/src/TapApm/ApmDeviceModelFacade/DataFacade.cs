/*
 * Adapts a data-access core to IData: it forwards the core's DataInfoChanged event, and it ends or
 * cancels read, write and data-info calls through TaskToApm using their IAsyncResult handles.
 * DeviceDataFacade adds the device-modification state. Its ModifiedInDevice is read from the core
 * on each access, and its ModifiedInDeviceChanged is re-raised from the core's event.
 */
using System;
using Fdt;
using Cynorix.Dtm.DataAccess;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade
{
    public abstract partial class DataFacade<TDataAsync> : Facade<TDataAsync>, IData 
                                                                        where TDataAsync : IDataAsync                                                                        
    {
        protected DataFacade(TDataAsync dataAsync)   
            : base(dataAsync)
        {
            // Each core notification is re-raised with the same arguments to this facade's
            // subscribers. With none attached, the ?. skips the call, so notifications raised
            // before anyone subscribes are not kept.
            Core.DataInfoChanged += (dtmSystemTag, changedAccessbileData) => DataInfoChanged?.Invoke(dtmSystemTag, changedAccessbileData);           
        }

        public void CancelGetDataInfo(IAsyncResult asyncResult)
        {
            TaskToApm.Cancel(asyncResult);
        }

        public DataInfo EndGetDataInfo(IAsyncResult asyncResult)
        {
            return TaskToApm.End<DataInfo>(asyncResult);
        }

        public void CancelRead(IAsyncResult asyncResult)
        {
            TaskToApm.Cancel(asyncResult);
        }

        public FdtList<ResponseInfo> EndRead(IAsyncResult asyncResult)
        {
            return TaskToApm.End<FdtList<ResponseInfo>>(asyncResult);
        }

        public void CancelWrite(IAsyncResult asyncResult)
        {
            TaskToApm.Cancel(asyncResult);
        }

        public FdtList<ResponseInfo> EndWrite(IAsyncResult asyncResult)
        {
            return TaskToApm.End<FdtList<ResponseInfo>>(asyncResult);
        }

        public event DataInfoChangedEventHandler DataInfoChanged;
    }

    public class DeviceDataFacade : DataFacade<IDeviceDataAsync>, IDeviceData
    {
        /// <summary>
        /// Holds the same object passed to the base constructor, kept here under IDeviceDataAsync
        /// for the device-only members below.
        /// </summary>
        private readonly IDeviceDataAsync _deviceDataAsync;

        public DeviceDataFacade(IDeviceDataAsync deviceDataAsync)
            :base(deviceDataAsync)
        {
            _deviceDataAsync = deviceDataAsync;
            // Forwards the core's modification notifications the same way the base forwards
            // DataInfoChanged, with the arguments passed through unchanged.
            _deviceDataAsync.ModifiedInDeviceChanged += (dtmSystemTag, modifiedOnline) => ModifiedInDeviceChanged?.Invoke(dtmSystemTag, modifiedOnline);
        }

        public ModificationInDevice ModifiedInDevice 
        { 
            get
            {
                // Not cached: each get reads the core's current value.
                return _deviceDataAsync.ModifiedInDevice;
            }
        }

        public event ModifiedInDeviceChangedEventHandler ModifiedInDeviceChanged;
    }
}
