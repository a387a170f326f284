/*
 * Exposes a non-modal UI function: its operation mode, parameter summary state, data source,
 * custom and standard action sets, and three change events. Every member casts the inherited Proxy
 * to IDtmUiFunctionNonModal before use. Action sets are returned inside their own lifetime
 * wrappers. Each event is relayed through a private delegate field, so the proxy is hooked once
 * per event however many local subscribers there are.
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
internal class DtmUiFunctionNonModalLifetimeWrapper : DtmUiControlFunctionLifetimeWrapper, Cynorix.Dtm.Ui.IDtmUiFunctionNonModal {
internal DtmUiFunctionNonModalLifetimeWrapper(DtmUiFunctionNonModalProxy proxy) : base(proxy) {}
/// <summary>
/// The cast is needed because the inherited Proxy is typed as the base UI function proxy. It throws
/// InvalidCastException if the proxy does not implement the non-modal interface.
/// </summary>
public Cynorix.Dtm.Ui.UiOperationMode OperationMode { get { return ((Cynorix.Dtm.Ui.IDtmUiFunctionNonModal)Proxy).OperationMode; }}
public Cynorix.Dtm.Ui.ParametersSummaryState CurrentParameterSummaryState { get { return ((Cynorix.Dtm.Ui.IDtmUiFunctionNonModal)Proxy).CurrentParameterSummaryState; }}
public Cynorix.Dtm.Ui.DataSource CurrentDataSource { get { return ((Cynorix.Dtm.Ui.IDtmUiFunctionNonModal)Proxy).CurrentDataSource; }}
/// <summary>
/// A new ApplicationSpecificActionsLifetimeWrapper is built on each read, so handlers attached
/// through one read are tracked by that wrapper instance alone. A null from the proxy is passed on
/// as null.
/// </summary>
public Cynorix.Dtm.Ui.IApplicationSpecificActions CustomActions { get { var tempObj = ((Cynorix.Dtm.Ui.IDtmUiFunctionNonModal)Proxy).CustomActions; if(tempObj != null) { return new ApplicationSpecificActionsLifetimeWrapper((ApplicationSpecificActionsProxy)tempObj); } return null;}}
public Cynorix.Dtm.Ui.IStandardActions StandardActions { get { var tempObj = ((Cynorix.Dtm.Ui.IDtmUiFunctionNonModal)Proxy).StandardActions; if(tempObj != null) { return new StandardActionsLifetimeWrapper((StandardActionsProxy)tempObj); } return null;}}
/// <summary>
/// Example: adding handlers A then B hooks RaiseDataSourceChanged onto the proxy once, when A is
/// added. A later proxy notification then calls both A and B. Removing A leaves B, and removing B
/// empties the field and unhooks the proxy. The delegate built for removal matches the added one
/// because delegates compare by target and method.
/// </summary>
public event Cynorix.Dtm.Ui.DataSourceChangedHandler DataSourceChanged {
add {
if (_dataSourceChangedHandler == null) { ((Cynorix.Dtm.Ui.IDtmUiFunctionNonModal)Proxy).DataSourceChanged += new Cynorix.Dtm.Ui.DataSourceChangedHandler(RaiseDataSourceChanged); }
_dataSourceChangedHandler += value; }
remove {
_dataSourceChangedHandler -= value;
if (_dataSourceChangedHandler == null) { ((Cynorix.Dtm.Ui.IDtmUiFunctionNonModal)Proxy).DataSourceChanged -= new Cynorix.Dtm.Ui.DataSourceChangedHandler(RaiseDataSourceChanged); } }
}
private Cynorix.Dtm.Ui.DataSourceChangedHandler  _dataSourceChangedHandler;
/// <summary>
/// Called by the proxy with the new data source, which it passes on to every local handler; with
/// none attached it does nothing.
/// </summary>
private void RaiseDataSourceChanged(Cynorix.Dtm.Ui.DataSource  newDataSource) {
if (_dataSourceChangedHandler != null) {
_dataSourceChangedHandler(newDataSource);}}
public event Cynorix.Dtm.Ui.ParametersSummaryStateChangedHandler ParametersSummaryStateChanged {
add {
if (_parametersSummaryStateChangedHandler == null) { ((Cynorix.Dtm.Ui.IDtmUiFunctionNonModal)Proxy).ParametersSummaryStateChanged += new Cynorix.Dtm.Ui.ParametersSummaryStateChangedHandler(RaiseParametersSummaryStateChanged); }
_parametersSummaryStateChangedHandler += value; }
remove {
_parametersSummaryStateChangedHandler -= value;
if (_parametersSummaryStateChangedHandler == null) { ((Cynorix.Dtm.Ui.IDtmUiFunctionNonModal)Proxy).ParametersSummaryStateChanged -= new Cynorix.Dtm.Ui.ParametersSummaryStateChangedHandler(RaiseParametersSummaryStateChanged); } }
}
private Cynorix.Dtm.Ui.ParametersSummaryStateChangedHandler  _parametersSummaryStateChangedHandler;
private void RaiseParametersSummaryStateChanged(Cynorix.Dtm.Ui.ParametersSummaryState  newSummaryState) {
if (_parametersSummaryStateChangedHandler != null) {
_parametersSummaryStateChangedHandler(newSummaryState);}}
/// <summary>
/// Uses the same lazy hook and unhook as DataSourceChanged. The relay passes on both the active
/// flag and the descriptor string.
/// </summary>
public event Cynorix.Dtm.Ui.ServiceModeActiveChangedHandler ServiceModeActiveChanged {
add {
if (_serviceModeActiveChangedHandler == null) { ((Cynorix.Dtm.Ui.IDtmUiFunctionNonModal)Proxy).ServiceModeActiveChanged += new Cynorix.Dtm.Ui.ServiceModeActiveChangedHandler(RaiseServiceModeActiveChanged); }
_serviceModeActiveChangedHandler += value; }
remove {
_serviceModeActiveChangedHandler -= value;
if (_serviceModeActiveChangedHandler == null) { ((Cynorix.Dtm.Ui.IDtmUiFunctionNonModal)Proxy).ServiceModeActiveChanged -= new Cynorix.Dtm.Ui.ServiceModeActiveChangedHandler(RaiseServiceModeActiveChanged); } }
}
private Cynorix.Dtm.Ui.ServiceModeActiveChangedHandler  _serviceModeActiveChangedHandler;
private void RaiseServiceModeActiveChanged(bool  serviceModeIsActive, string  descriptor) {
if (_serviceModeActiveChangedHandler != null) {
_serviceModeActiveChangedHandler(serviceModeIsActive, descriptor);}}
}
}
