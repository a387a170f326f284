// Stand-in for Cynorix.Dtm.IOnlineOperation, an interface of the FDT 2 standard: upload, download and device status (only what the parts call).
using System;
using Fdt;

namespace Cynorix.Dtm
{
    public interface IOnlineOperation
    {
        event DeviceStatusChangedEventHandler DeviceStatusChanged;

        SupportedTransfer SupportedTransfers { get; }

        IAsyncResult BeginReadDataFromDevice(ProgressCallback progress, AsyncCallback callback, object asyncState);

        void CancelReadDataFromDevice(IAsyncResult asyncResult);

        void EndReadDataFromDevice(IAsyncResult asyncResult);

        IAsyncResult BeginWriteDataToDevice(ProgressCallback progress, AsyncCallback callback, object asyncState);

        void CancelWriteDataToDevice(IAsyncResult asyncResult);

        void EndWriteDataToDevice(IAsyncResult asyncResult);

        IAsyncResult BeginReadDeviceStatus(ProgressCallback progress, AsyncCallback callback, object asyncState);

        DeviceStatus EndReadDeviceStatus(IAsyncResult asyncResult);
    }
}
