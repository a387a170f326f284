/*
 * Gives online device access through IOnlineOperation: reading data from the device, writing data
 * to it and reading its status, each as an asynchronous Begin/End pair, with cancel calls for read
 * and write. Every call goes straight to the wrapped proxy. The device status event is relayed
 * through a private delegate field, so the proxy is hooked once however many local subscribers
 * there are.
 */
#pragma warning disable 1591
using System;
using System.Security.Permissions;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Ui;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Comparison;
using Cynorix.Dtm.Reporting;
using Cynorix.Communication;
using Fdt.Frame;
using AppDomainExtension.LifetimeWrapper;
namespace AppDomainExtension.LifetimeWrapper {
internal class OnlineOperationLifetimeWrapper : AppDomainExtension.LifetimeWrapper.LifetimeWrapperBase<OnlineOperationProxy>, Cynorix.Dtm.IOnlineOperation {
internal OnlineOperationLifetimeWrapper(OnlineOperationProxy proxy) : base(proxy) {}
public Cynorix.Dtm.SupportedTransfer SupportedTransfers { get { return Proxy.SupportedTransfers; }}
public event Cynorix.Dtm.DeviceStatusChangedEventHandler DeviceStatusChanged {
add {
// The proxy is hooked when the field goes from null to a handler; removal unhooks it once the
// field is null again.
if (_deviceStatusChangedEventHandler == null) { Proxy.DeviceStatusChanged += new Cynorix.Dtm.DeviceStatusChangedEventHandler(RaiseDeviceStatusChanged); }
_deviceStatusChangedEventHandler += value; }
remove {
_deviceStatusChangedEventHandler -= value;
if (_deviceStatusChangedEventHandler == null) { Proxy.DeviceStatusChanged -= new Cynorix.Dtm.DeviceStatusChangedEventHandler(RaiseDeviceStatusChanged); } }
}
private Cynorix.Dtm.DeviceStatusChangedEventHandler  _deviceStatusChangedEventHandler;
/// <summary>
/// Passes the DTM system tag and the new device status to all local handlers; if none remain it
/// returns without effect.
/// </summary>
private void RaiseDeviceStatusChanged(System.Guid  dtmSystemTag, Cynorix.Dtm.DeviceStatus  newDeviceStatus) {
if (_deviceStatusChangedEventHandler != null) {
_deviceStatusChangedEventHandler(dtmSystemTag, newDeviceStatus);}}
/// <summary>
/// Each Begin returns the proxy's IAsyncResult, which must be handed back to the matching Cancel or
/// End call.
/// </summary>
public System.IAsyncResult BeginReadDataFromDevice(Fdt.ProgressCallback progress, System.AsyncCallback callback, object asyncState) {
return Proxy.BeginReadDataFromDevice(progress, callback, asyncState);}
public void CancelReadDataFromDevice(System.IAsyncResult asyncResult) {
Proxy.CancelReadDataFromDevice(asyncResult);}
public void EndReadDataFromDevice(System.IAsyncResult asyncResult) {
Proxy.EndReadDataFromDevice(asyncResult);}
public System.IAsyncResult BeginWriteDataToDevice(Fdt.ProgressCallback progress, System.AsyncCallback callback, object asyncState) {
return Proxy.BeginWriteDataToDevice(progress, callback, asyncState);}
public void CancelWriteDataToDevice(System.IAsyncResult asyncResult) {
Proxy.CancelWriteDataToDevice(asyncResult);}
public void EndWriteDataToDevice(System.IAsyncResult asyncResult) {
Proxy.EndWriteDataToDevice(asyncResult);}
/// <summary>
/// Status reading has no cancel call; EndReadDeviceStatus returns the DeviceStatus that the proxy
/// gives.
/// </summary>
public System.IAsyncResult BeginReadDeviceStatus(Fdt.ProgressCallback progress, System.AsyncCallback callback, object asyncState) {
return Proxy.BeginReadDeviceStatus(progress, callback, asyncState);}
public Cynorix.Dtm.DeviceStatus EndReadDeviceStatus(System.IAsyncResult asyncResult) {
return Proxy.EndReadDeviceStatus(asyncResult);}
}
}
