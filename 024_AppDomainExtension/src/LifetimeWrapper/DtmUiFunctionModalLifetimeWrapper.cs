/*
 * Marks a UI control function as modal by implementing IDtmUiFunctionModal, and adds no members of
 * its own. Control creation, init, close and disposal come from the control function wrapper it
 * extends, which forwards them to the proxy.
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
internal class DtmUiFunctionModalLifetimeWrapper : DtmUiControlFunctionLifetimeWrapper, Cynorix.Dtm.Ui.IDtmUiFunctionModal {
internal DtmUiFunctionModalLifetimeWrapper(DtmUiFunctionModalProxy proxy) : base(proxy) {}
}
}
