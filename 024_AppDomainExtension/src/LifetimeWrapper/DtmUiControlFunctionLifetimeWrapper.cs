#pragma warning disable 1591
using System.Security.Permissions;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using Cynorix.Datatypes;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.UiTypes;
using Cynorix.Dtm.Ui;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Comparison;
using Cynorix.Dtm.Reporting;
using Cynorix.Communication;
using Fdt.Frame;
using Fdt.Frame.AuditTrail;
using Fdt.Frame.Privileges;
using Fdt.Frame.UserManagement;
using Fdt.Frame.DomainControl;
using Fdt.Frame.AdditionalInformation;
using Fdt.Frame.Topology.OnlineTopology;
using Fdt.Frame.Topology.Types;
using Fdt.Frame.Topology;
using Fdt.Frame.ScriptControl;
using Fdt.Frame.DtmControl;
using Fdt.Frame.DtmSelection;
using Fdt.Frame.DtmPublisherPortal;
using Fdt.Frame.ManagedDeviceTypesPortal;
using AppDomainExtension.Wrapper;
using AppDomainExtension.LifetimeWrapper;
namespace AppDomainExtension.LifetimeWrapper {
/// <summary>
/// Adds control creation to the UI function wrapper. The base class types Proxy as
/// DtmUiFunctionProxy, so the calls here cast it to IDtmUiControlFunction.
/// </summary>
internal class DtmUiControlFunctionLifetimeWrapper : DtmUiFunctionLifetimeWrapper, Cynorix.Dtm.Ui.IDtmUiControlFunction {
internal DtmUiControlFunctionLifetimeWrapper(DtmUiControlFunctionProxy proxy) : base(proxy) {}
/// <summary>
/// The cast relies on the proxy given to the constructor implementing IDtmUiControlFunction;
/// otherwise it throws InvalidCastException. The created control is returned unwrapped.
/// </summary>
public object CreateControl() {
return ((Cynorix.Dtm.Ui.IDtmUiControlFunction)Proxy).CreateControl();}
public void ControlLoaded() {
((Cynorix.Dtm.Ui.IDtmUiControlFunction)Proxy).ControlLoaded();}
}
}
