/*
 * Exposes a proxy's application-specific action list, its change notification and the invocation
 * of an action by id through the IApplicationSpecificActions interface. Every call goes to the
 * Proxy held by the base class. The change event is relayed: the wrapper hooks one handler of its
 * own onto the proxy and fans each notification out to its local subscribers.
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
internal class ApplicationSpecificActionsLifetimeWrapper : AppDomainExtension.LifetimeWrapper.LifetimeWrapperBase<ApplicationSpecificActionsProxy>, Cynorix.Dtm.Ui.IApplicationSpecificActions {
internal ApplicationSpecificActionsLifetimeWrapper(ApplicationSpecificActionsProxy proxy) : base(proxy) {}
public Fdt.FdtList<Cynorix.Dtm.Functions.ApplicationSpecificActionItem> ApplicationSpecificActionItemSet { get { return Proxy.ApplicationSpecificActionItemSet; }}
public event Cynorix.Dtm.Ui.ApplicationSpecificActionHandler ApplicationSpecificActionItemSetChanged {
add {
// The proxy is hooked only when the first local handler arrives and unhooked when the last one
// leaves. The fresh delegate built for removal still matches the added one, because delegates
// compare by target and method.
if (_applicationSpecificActionHandler == null) { Proxy.ApplicationSpecificActionItemSetChanged += new Cynorix.Dtm.Ui.ApplicationSpecificActionHandler(RaiseApplicationSpecificActionItemSetChanged); }
_applicationSpecificActionHandler += value; }
remove {
_applicationSpecificActionHandler -= value;
if (_applicationSpecificActionHandler == null) { Proxy.ApplicationSpecificActionItemSetChanged -= new Cynorix.Dtm.Ui.ApplicationSpecificActionHandler(RaiseApplicationSpecificActionItemSetChanged); } }
}
private Cynorix.Dtm.Ui.ApplicationSpecificActionHandler  _applicationSpecificActionHandler;
/// <summary>
/// Runs when the proxy reports a change and hands the new item list to every local subscriber; with
/// none attached it does nothing.
/// </summary>
private void RaiseApplicationSpecificActionItemSetChanged(Fdt.FdtList<Cynorix.Dtm.Functions.ApplicationSpecificActionItem>  newActionItemSet) {
if (_applicationSpecificActionHandler != null) {
_applicationSpecificActionHandler(newActionItemSet);}}
public void InvokeApplicationSpecificAction(int  actionId) {
Proxy.InvokeApplicationSpecificAction(actionId);}
}
}
