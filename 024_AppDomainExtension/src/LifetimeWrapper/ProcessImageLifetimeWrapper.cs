/*
 * Exposes a DTM's process image through IProcessImage: bus master info, asynchronous get and set
 * of process image info by master id, setting an I/O signal's info, and a change event. Every
 * member forwards to the wrapped proxy. The change event is relayed, so the proxy is hooked once
 * while local subscribers come and go.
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
internal class ProcessImageLifetimeWrapper : AppDomainExtension.LifetimeWrapper.LifetimeWrapperBase<ProcessImageProxy>, Cynorix.Dtm.ProcessImage.IProcessImage {
internal ProcessImageLifetimeWrapper(ProcessImageProxy proxy) : base(proxy) {}
public Fdt.FdtList<Cynorix.Dtm.ProcessImage.BusMasterInfo> BusMasterInfo { get { return Proxy.BusMasterInfo; }set { Proxy.BusMasterInfo = value; }}
public event Cynorix.Dtm.ProcessImage.ProcessImageChangedEventHandler ProcessImageChanged {
add {
// Lazy relay: the first added handler hooks RaiseProcessImageChanged onto the proxy, and removing
// the last one unhooks it.
if (_processImageChangedEventHandler == null) { Proxy.ProcessImageChanged += new Cynorix.Dtm.ProcessImage.ProcessImageChangedEventHandler(RaiseProcessImageChanged); }
_processImageChangedEventHandler += value; }
remove {
_processImageChangedEventHandler -= value;
if (_processImageChangedEventHandler == null) { Proxy.ProcessImageChanged -= new Cynorix.Dtm.ProcessImage.ProcessImageChangedEventHandler(RaiseProcessImageChanged); } }
}
private Cynorix.Dtm.ProcessImage.ProcessImageChangedEventHandler  _processImageChangedEventHandler;
/// <summary>
/// Forwards the tag, master id and changed item references to all local handlers; with none
/// attached it does nothing.
/// </summary>
private void RaiseProcessImageChanged(System.Guid  dtmSystemTag, string  masterId, Fdt.FdtList<Fdt.IdReference>  changedProcessImageItems) {
if (_processImageChangedEventHandler != null) {
_processImageChangedEventHandler(dtmSystemTag, masterId, changedProcessImageItems);}}
/// <summary>
/// Get has a cancel call but set does not. Each Begin's IAsyncResult must be passed back to its own
/// End.
/// </summary>
public System.IAsyncResult BeginGetProcessImageInfo(string  masterId, Fdt.ProgressCallback progress, System.AsyncCallback callback, object asyncState) {
return Proxy.BeginGetProcessImageInfo(masterId, progress, callback, asyncState);}
public void CancelGetProcessImageInfo(System.IAsyncResult asyncResult) {
Proxy.CancelGetProcessImageInfo(asyncResult);}
public Cynorix.Dtm.ProcessImage.ProcessImageInfo EndGetProcessImageInfo(System.IAsyncResult asyncResult) {
return Proxy.EndGetProcessImageInfo(asyncResult);}
/// <summary>
/// Unlike the process image info calls, this one is synchronous: the id, tag and lock flag go to
/// the proxy and nothing is returned.
/// </summary>
public void SetIOSignalInfo(string  id, string  frameApplicationTag, bool  isLocked) {
Proxy.SetIOSignalInfo(id, frameApplicationTag, isLocked);}
public System.IAsyncResult BeginSetProcessImageInfo(string  masterId, Cynorix.Dtm.ProcessImage.ProcessImageInfo  processImageDescription, Fdt.ProgressCallback progress, System.AsyncCallback callback, object asyncState) {
return Proxy.BeginSetProcessImageInfo(masterId, processImageDescription, progress, callback, asyncState);}
public void EndSetProcessImageInfo(System.IAsyncResult asyncResult) {
Proxy.EndSetProcessImageInfo(asyncResult);}
}
}
