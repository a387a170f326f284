/*
 * Wraps a DTM UI function proxy as IDtmUiFunction and IDisposable, forwarding the label and trace
 * level properties and the asynchronous init and close pairs. Unlike the relayed events in the
 * other wrappers, Disposed belongs to this wrapper itself and is raised only by its own Dispose.
 * The control, modal and non-modal wrappers inherit all of this.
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
internal class DtmUiFunctionLifetimeWrapper : AppDomainExtension.LifetimeWrapper.LifetimeWrapperBase<DtmUiFunctionProxy>, Cynorix.Dtm.Ui.IDtmUiFunction, System.IDisposable {
internal DtmUiFunctionLifetimeWrapper(DtmUiFunctionProxy proxy) : base(proxy) {}
public string DtmSystemGuiLabel { get { return Proxy.DtmSystemGuiLabel; }set { Proxy.DtmSystemGuiLabel = value; }}
public Fdt.Frame.TraceEventType TraceLevel { get { return Proxy.TraceLevel; }set { Proxy.TraceLevel = value; }}
public event System.EventHandler Disposed;
public void Dispose() {
// The proxy is disposed before Disposed fires, so handlers see an already disposed proxy; if
// Proxy.Dispose throws, the event is not raised.
Proxy.Dispose();
// Copying the delegate to a local makes the null check and the invocation use the same value, even
// if a handler is removed in between.
System.EventHandler handler = Disposed;
if(handler != null) { handler(this, System.EventArgs.Empty); }
}
/// <summary>
/// All thirteen arguments, including the frame, callbacks and async state, go to the proxy
/// unchanged. The returned IAsyncResult is the handle that EndInit must be given.
/// </summary>
public System.IAsyncResult BeginInit(string dtmRootPath, int functionId, string initData, Cynorix.Dtm.TypeInfo dtmTypeInfo, Cynorix.Dtm.IDtmUiMessaging dtmUiMessaging, Fdt.UserInfo userInfo, Fdt.Frame.IFrame frame, Cynorix.Dtm.Ui.CloseMeRequestHandler  closeMeRequestCallback, System.Guid invokeId, bool  showIdentificationArea, Fdt.ProgressCallback progress, System.AsyncCallback callback, object asyncState) {
return Proxy.BeginInit(dtmRootPath, functionId, initData, dtmTypeInfo, dtmUiMessaging, userInfo, frame, closeMeRequestCallback, invokeId, showIdentificationArea, progress, callback, asyncState);}
public void EndInit(System.IAsyncResult asyncResult) {
Proxy.EndInit(asyncResult);}
public System.IAsyncResult BeginClose(Fdt.ProgressCallback progress, System.AsyncCallback callback, object asyncState) {
return Proxy.BeginClose(progress, callback, asyncState);}
public Cynorix.Dtm.Functions.FunctionResult EndClose(System.IAsyncResult asyncResult) {
return Proxy.EndClose(asyncResult);}
}
}
