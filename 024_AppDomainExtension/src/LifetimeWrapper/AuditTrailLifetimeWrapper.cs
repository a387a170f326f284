/*
 * Passes audit trail notifications through IAuditTrail to the wrapped proxy. Notify forwards the
 * notification list, description and online flag unchanged and returns nothing, so any exception
 * the proxy throws reaches the caller directly.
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
internal class AuditTrailLifetimeWrapper : AppDomainExtension.LifetimeWrapper.LifetimeWrapperBase<AuditTrailProxy>, Fdt.Frame.IAuditTrail {
internal AuditTrailLifetimeWrapper(AuditTrailProxy proxy) : base(proxy) {}
public void Notify(Fdt.FdtList<Fdt.Frame.AuditTrail.AuditTrailNotification> auditTrailNotifications, string description, bool  isOnlineNotification) {
Proxy.Notify(auditTrailNotifications, description, isOnlineNotification);}
}
}
