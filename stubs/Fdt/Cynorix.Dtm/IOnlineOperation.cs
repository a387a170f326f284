// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using Fdt;

namespace Cynorix.Dtm
{

    /// <summary>A DTM's operations with its device: connect, upload, download, status.</summary>
    public interface IOnlineOperation
    {
        /// <summary>Which way the DTM can transfer its data set now.</summary>
        SupportedTransfer SupportedTransfers { get; }

        /// <summary>Upload: reads the device's data into the data set.</summary>
        IAsyncResult BeginReadDataFromDevice(ProgressCallback progress, AsyncCallback callback, object asyncState);

        void CancelReadDataFromDevice(IAsyncResult asyncResult);

        void EndReadDataFromDevice(IAsyncResult asyncResult);

        /// <summary>Download: writes the data set to the device.</summary>
        IAsyncResult BeginWriteDataToDevice(ProgressCallback progress, AsyncCallback callback, object asyncState);

        void CancelWriteDataToDevice(IAsyncResult asyncResult);

        void EndWriteDataToDevice(IAsyncResult asyncResult);

        IAsyncResult BeginReadDeviceStatus(ProgressCallback progress, AsyncCallback callback, object asyncState);

        DeviceStatus EndReadDeviceStatus(IAsyncResult asyncResult);

        event DeviceStatusChangedEventHandler DeviceStatusChanged;
    }
}
