/*
 * Forwards port information requests to the wrapped proxy through IPorts, as a Begin/End pair with
 * no progress callback and no cancel call. BeginGetPortInfo returns the proxy's IAsyncResult,
 * which EndGetPortInfo takes back to produce the PortInfo.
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
internal class PortsLifetimeWrapper : AppDomainExtension.LifetimeWrapper.LifetimeWrapperBase<PortsProxy>, Cynorix.Dtm.Network.IPorts {
internal PortsLifetimeWrapper(PortsProxy proxy) : base(proxy) {}
public System.IAsyncResult BeginGetPortInfo(System.AsyncCallback callback, object asyncState) {
return Proxy.BeginGetPortInfo(callback, asyncState);}
public Cynorix.Dtm.Network.PortInfo EndGetPortInfo(System.IAsyncResult asyncResult) {
return Proxy.EndGetPortInfo(asyncResult);}
}
}
