/*
 * Forwards asynchronous network info validation to the wrapped proxy through
 * INetworkInfoValidation, using Begin, Cancel and End calls. The IAsyncResult returned by
 * BeginValidateNetworkInfo is the handle that the cancel and end calls expect.
 * EndValidateNetworkInfo returns the proxy's boolean result.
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
internal class NetworkInfoValidationLifetimeWrapper : AppDomainExtension.LifetimeWrapper.LifetimeWrapperBase<NetworkInfoValidationProxy>, Cynorix.Dtm.INetworkInfoValidation {
internal NetworkInfoValidationLifetimeWrapper(NetworkInfoValidationProxy proxy) : base(proxy) {}
public System.IAsyncResult BeginValidateNetworkInfo(Cynorix.Dtm.Network.NetworkDataInfo networkInfo, Fdt.ProgressCallback progress, System.AsyncCallback callback, object asyncState) {
return Proxy.BeginValidateNetworkInfo(networkInfo, progress, callback, asyncState);}
/// <summary>
/// Cancellation is passed to the proxy as is; what End reports after a cancel is decided by the
/// proxy.
/// </summary>
public void CancelValidateNetworkInfo(System.IAsyncResult asyncResult) {
Proxy.CancelValidateNetworkInfo(asyncResult);}
public bool EndValidateNetworkInfo(System.IAsyncResult asyncResult) {
return Proxy.EndValidateNetworkInfo(asyncResult);}
}
}
