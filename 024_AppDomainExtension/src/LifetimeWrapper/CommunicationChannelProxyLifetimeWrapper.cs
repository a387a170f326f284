/*
 * Presents a communication channel proxy as ICommunicationChannelProxy. It hands out lifetime
 * wrappers around the communication, subscription and scanning sub-objects, and passes the
 * supported protocol list straight through.
 */
#pragma warning disable 1591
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
internal class CommunicationChannelProxyLifetimeWrapper : AppDomainExtension.LifetimeWrapper.LifetimeWrapperBase<CommunicationChannelProxyProxy>, Fdt.Frame.ICommunicationChannelProxy {
internal CommunicationChannelProxyLifetimeWrapper(CommunicationChannelProxyProxy proxy) : base(proxy) {}
/// <summary>
/// Each read wraps the proxy's current object in a new wrapper, so two reads give two distinct
/// instances. A null from the proxy stays null, and an object that is not a CommunicationProxy
/// makes the cast throw InvalidCastException. Subscription and Scanning follow the same pattern.
/// </summary>
public Cynorix.Communication.ICommunication Communication { get { var tempObj = Proxy.Communication; if(tempObj != null) { return new CommunicationLifetimeWrapper((CommunicationProxy)tempObj); } return null;}}
public Cynorix.Communication.ISubscription Subscription { get { var tempObj = Proxy.Subscription; if(tempObj != null) { return new SubscriptionLifetimeWrapper((SubscriptionProxy)tempObj); } return null;}}
public Cynorix.Communication.IScanning Scanning { get { var tempObj = Proxy.Scanning; if(tempObj != null) { return new ScanningLifetimeWrapper((ScanningProxy)tempObj); } return null;}}
public Fdt.FdtList<Fdt.BusCategory> SupportedProtocols { get { return Proxy.SupportedProtocols; }}
}
}
