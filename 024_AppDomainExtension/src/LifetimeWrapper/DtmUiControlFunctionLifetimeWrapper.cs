/*
 * Adds control creation and the control-loaded notice to the UI function wrapper. The inherited
 * Proxy is typed as the base UI function proxy, so each call casts it to IDtmUiControlFunction,
 * which throws InvalidCastException if the proxy lacks that interface.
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
internal class DtmUiControlFunctionLifetimeWrapper : DtmUiFunctionLifetimeWrapper, Cynorix.Dtm.Ui.IDtmUiControlFunction {
internal DtmUiControlFunctionLifetimeWrapper(DtmUiControlFunctionProxy proxy) : base(proxy) {}
public object CreateControl() {
return ((Cynorix.Dtm.Ui.IDtmUiControlFunction)Proxy).CreateControl();}
public void ControlLoaded() {
((Cynorix.Dtm.Ui.IDtmUiControlFunction)Proxy).ControlLoaded();}
}
}
