// Stand-in for the FDT 2 standard's Cynorix.Dtm.IOnlineOperation interface.
using System;
using Fdt;

namespace Cynorix.Dtm
{
    public interface IOnlineOperation
    {
        System.IAsyncResult BeginReadDataFromDevice(ProgressCallback progress, System.AsyncCallback callback, object asyncState);
        System.IAsyncResult BeginReadDeviceStatus(ProgressCallback progress, System.AsyncCallback callback, object asyncState);
        System.IAsyncResult BeginWriteDataToDevice(ProgressCallback progress, System.AsyncCallback callback, object asyncState);
        void CancelReadDataFromDevice(System.IAsyncResult asyncResult);
        void CancelWriteDataToDevice(System.IAsyncResult asyncResult);
        event DeviceStatusChangedEventHandler DeviceStatusChanged;
        void EndReadDataFromDevice(System.IAsyncResult asyncResult);
        DeviceStatus EndReadDeviceStatus(System.IAsyncResult asyncResult);
        void EndWriteDataToDevice(System.IAsyncResult asyncResult);
        SupportedTransfer SupportedTransfers { get; }
    }
}
