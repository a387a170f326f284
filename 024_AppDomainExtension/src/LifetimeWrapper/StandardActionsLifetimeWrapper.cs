/*
 * Exposes a proxy's standard action set through IStandardActions: the current items, a change
 * event, and invocation of an action by its StandardActionId. Reads and invocation pass straight
 * to the proxy. The change event is relayed through a private delegate, so the proxy is hooked
 * once for any number of local subscribers.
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
internal class StandardActionsLifetimeWrapper : AppDomainExtension.LifetimeWrapper.LifetimeWrapperBase<StandardActionsProxy>, Cynorix.Dtm.Ui.IStandardActions {
internal StandardActionsLifetimeWrapper(StandardActionsProxy proxy) : base(proxy) {}
public Fdt.FdtList<Cynorix.Dtm.Functions.StandardActionItem> ActionItemSet { get { return Proxy.ActionItemSet; }}
public event Cynorix.Dtm.Ui.StandardActionItemSetChangedHandler StandardActionItemSetChanged {
add {
// The first add hooks the proxy and the last remove unhooks it. The removal delegate is built anew
// and still matches, because delegates compare by target and method.
if (_standardActionItemSetChangedHandler == null) { Proxy.StandardActionItemSetChanged += new Cynorix.Dtm.Ui.StandardActionItemSetChangedHandler(RaiseStandardActionItemSetChanged); }
_standardActionItemSetChangedHandler += value; }
remove {
_standardActionItemSetChangedHandler -= value;
if (_standardActionItemSetChangedHandler == null) { Proxy.StandardActionItemSetChanged -= new Cynorix.Dtm.Ui.StandardActionItemSetChangedHandler(RaiseStandardActionItemSetChanged); } }
}
private Cynorix.Dtm.Ui.StandardActionItemSetChangedHandler  _standardActionItemSetChangedHandler;
/// <summary>
/// Passes the new item list to every local handler, doing nothing when none remain.
/// </summary>
private void RaiseStandardActionItemSetChanged(Fdt.FdtList<Cynorix.Dtm.Functions.StandardActionItem>  newActionItemSet) {
if (_standardActionItemSetChangedHandler != null) {
_standardActionItemSetChangedHandler(newActionItemSet);}}
public void InvokeStandardAction(Cynorix.Dtm.Functions.StandardActionId  action) {
Proxy.InvokeStandardAction(action);}
}
}
