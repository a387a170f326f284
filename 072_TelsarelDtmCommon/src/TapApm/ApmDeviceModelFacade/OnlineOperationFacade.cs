/*
 * Adapts Task-based online device operations to the IAsyncResult pattern. Read, write and status
 * reads each start with Begin and finish with End on the returned handle. Only read and write also
 * offer Cancel. DeviceStatusChanged from the core is forwarded as this facade's event, and
 * SupportedTransfers is read live from Core.
 */
using Fdt;
using Cynorix.Dtm;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade
{
    public class OnlineOperationFacade : Facade<IOnlineOperationAsync>, IOnlineOperation
    {
        public OnlineOperationFacade(IOnlineOperationAsync onlineOperationAsync) : base(onlineOperationAsync)
        {
            // The handler is subscribed once here, so status changes raised before anyone attaches
            // to DeviceStatusChanged are lost through the null-conditional call.
            Core.DeviceStatusChanged += (tag, status) => DeviceStatusChanged?.Invoke(tag, status);
        }

        public event DeviceStatusChangedEventHandler DeviceStatusChanged;

        public System.IAsyncResult BeginReadDataFromDevice(ProgressCallback progress, System.AsyncCallback callback, object asyncState)
        {
            return TaskToApm.Begin(Core.ReadDataFromDeviceAsync, progress, callback, asyncState);
        }

        public void CancelReadDataFromDevice(System.IAsyncResult asyncResult)
        {
            TaskToApm.Cancel(asyncResult);
        }

        public void EndReadDataFromDevice(System.IAsyncResult asyncResult)
        {
            TaskToApm.End(asyncResult);
        }

        public System.IAsyncResult BeginWriteDataToDevice(ProgressCallback progress, System.AsyncCallback callback, object asyncState)
        {
            return TaskToApm.Begin(Core.WriteDataToDeviceAsync, progress, callback, asyncState);
        }

        public void CancelWriteDataToDevice(System.IAsyncResult asyncResult)
        {
            TaskToApm.Cancel(asyncResult);
        }

        public void EndWriteDataToDevice(System.IAsyncResult asyncResult)
        {
            TaskToApm.End(asyncResult);
        }

        /// <summary>
        /// Status reads have no Cancel method, unlike reads and writes of device data.
        /// </summary>
        public System.IAsyncResult BeginReadDeviceStatus(ProgressCallback progress, System.AsyncCallback callback, object asyncState)
        {
            return TaskToApm.Begin(Core.ReadDeviceStatusAsync, progress, callback, asyncState);
        }

        public DeviceStatus EndReadDeviceStatus(System.IAsyncResult asyncResult)
        {
            // Returns the DeviceStatus produced by the Task from ReadDeviceStatusAsync.
            return TaskToApm.End<DeviceStatus>(asyncResult);
        }

        public SupportedTransfer SupportedTransfers => Core.SupportedTransfers;
    }
}
