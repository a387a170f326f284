// Stand-in for the FDT 2 standard's Cynorix.Dtm.IOnlineOperation interface.
using System;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.Channels;
using Cynorix.Dtm.Comparison;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Reporting;
using Cynorix.Dtm.Ui;
using Fdt;
using Fdt.Deployment;
using Fdt.Frame;
using Fdt.Frame.AuditTrail;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;
namespace Cynorix.Dtm
{
    public interface IOnlineOperation
    {
        System.IAsyncResult BeginReadDataFromDevice(Fdt.ProgressCallback progress, System.AsyncCallback callback, object asyncState);
        System.IAsyncResult BeginReadDeviceStatus(Fdt.ProgressCallback progress, System.AsyncCallback callback, object asyncState);
        System.IAsyncResult BeginWriteDataToDevice(Fdt.ProgressCallback progress, System.AsyncCallback callback, object asyncState);
        void CancelReadDataFromDevice(System.IAsyncResult asyncResult);
        void CancelWriteDataToDevice(System.IAsyncResult asyncResult);
        event Cynorix.Dtm.DeviceStatusChangedEventHandler DeviceStatusChanged;
        void EndReadDataFromDevice(System.IAsyncResult asyncResult);
        Cynorix.Dtm.DeviceStatus EndReadDeviceStatus(System.IAsyncResult asyncResult);
        void EndWriteDataToDevice(System.IAsyncResult asyncResult);
        Cynorix.Dtm.SupportedTransfer SupportedTransfers { get; }
    }
}
