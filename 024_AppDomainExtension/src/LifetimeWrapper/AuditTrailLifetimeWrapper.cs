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
/// Forwards IAuditTrail to the proxy. It wraps nothing and keeps no state.
/// </summary>
internal class AuditTrailLifetimeWrapper : AppDomainExtension.LifetimeWrapper.LifetimeWrapperBase<AuditTrailProxy>, Fdt.Frame.IAuditTrail {
internal AuditTrailLifetimeWrapper(AuditTrailProxy proxy) : base(proxy) {}
/// <summary>
/// The notification list, description and online flag go through unchanged in a single call.
/// </summary>
public void Notify(Fdt.FdtList<Fdt.Frame.AuditTrail.AuditTrailNotification> auditTrailNotifications, string description, bool  isOnlineNotification) {
Proxy.Notify(auditTrailNotifications, description, isOnlineNotification);}
}
}
