/*
 * Presents a DTM proxy through IDtmProxy and IDisposable. Plain values such as the system tag,
 * label and type info come straight from the wrapped proxy. Each getter that returns a service
 * object, and GetDtmProxyRoleAccess, wraps the proxy's result in a matching lifetime wrapper on
 * every call. Disposing this wrapper disposes the proxy.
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
internal class DtmProxyLifetimeWrapper : AppDomainExtension.LifetimeWrapper.LifetimeWrapperBase<DtmProxyProxy>, Fdt.Frame.IDtmProxy, System.IDisposable {
internal DtmProxyLifetimeWrapper(DtmProxyProxy proxy) : base(proxy) {}
public System.Guid DtmSystemTag { get { return Proxy.DtmSystemTag; }}
public string DtmSystemGuiLabel { get { return Proxy.DtmSystemGuiLabel; }}
public Cynorix.Dtm.TypeInfo DtmType { get { return Proxy.DtmType; }}
/// <summary>
/// This getter and the eight below it share one rule: a null from the proxy is returned as null,
/// and otherwise a new wrapper is built on each read. Callers comparing two reads by reference
/// therefore see different objects. The cast requires the proxy to return the matching proxy class,
/// or it throws InvalidCastException.
/// </summary>
public Cynorix.Dtm.DataAccess.IInstanceData InstanceData { get { var tempObj = Proxy.InstanceData; if(tempObj != null) { return new InstanceDataLifetimeWrapper((InstanceDataProxy)tempObj); } return null;}}
public Cynorix.Dtm.DataAccess.IDeviceData DeviceData { get { var tempObj = Proxy.DeviceData; if(tempObj != null) { return new DeviceDataLifetimeWrapper((DeviceDataProxy)tempObj); } return null;}}
public Cynorix.Dtm.Network.INetworkData NetworkData { get { var tempObj = Proxy.NetworkData; if(tempObj != null) { return new NetworkDataLifetimeWrapper((NetworkDataProxy)tempObj); } return null;}}
public Cynorix.Dtm.IO.IProcessData ProcessData { get { var tempObj = Proxy.ProcessData; if(tempObj != null) { return new ProcessDataLifetimeWrapper((ProcessDataProxy)tempObj); } return null;}}
public Cynorix.Dtm.IHardwareInformation HardwareInformation { get { var tempObj = Proxy.HardwareInformation; if(tempObj != null) { return new HardwareInformationLifetimeWrapper((HardwareInformationProxy)tempObj); } return null;}}
public Cynorix.Dtm.IComparison Comparison { get { var tempObj = Proxy.Comparison; if(tempObj != null) { return new ComparisonLifetimeWrapper((ComparisonProxy)tempObj); } return null;}}
public Cynorix.Dtm.IReporting Reporting { get { var tempObj = Proxy.Reporting; if(tempObj != null) { return new ReportingLifetimeWrapper((ReportingProxy)tempObj); } return null;}}
public Cynorix.Dtm.Network.IPorts Ports { get { var tempObj = Proxy.Ports; if(tempObj != null) { return new PortsLifetimeWrapper((PortsProxy)tempObj); } return null;}}
public Cynorix.Dtm.IDtmMessaging DtmMessaging { get { var tempObj = Proxy.DtmMessaging; if(tempObj != null) { return new DtmMessagingLifetimeWrapper((DtmMessagingProxy)tempObj); } return null;}}
/// <summary>
/// Disposal is forwarded to the proxy alone; sub-object wrappers handed out by the getters above
/// are not touched here. Each call reaches Proxy.Dispose again, since there is no flag recording an
/// earlier call.
/// </summary>
public void Dispose() {
Proxy.Dispose();
}
/// <summary>
/// A non-null result is wrapped; null stays null. The cast throws InvalidCastException if the
/// proxy returns an object other than a DtmProxyRoleAccessProxy.
/// </summary>
public Fdt.Frame.IDtmProxyRoleAccess GetDtmProxyRoleAccess(System.Guid  roleId) {
var tempObj = Proxy.GetDtmProxyRoleAccess(roleId); if(tempObj != null) { return new DtmProxyRoleAccessLifetimeWrapper((DtmProxyRoleAccessProxy)tempObj); } return null;}
}
}
