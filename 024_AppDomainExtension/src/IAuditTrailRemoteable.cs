/*
 * Describes a single notify call that passes a list of AuditTrailNotification entries, a
 * description string and an online-notification flag, each wrapped in a ParameterCarrier.
 */
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Carriers.FdtProgress;
using Fdt;
using Fdt.Frame.AuditTrail;

namespace  AppDomainExtension
{

    internal interface IAuditTrailRemoteable 
    {
        void Notify(ParameterCarrier<FdtList<AuditTrailNotification>> auditTrailNotifications, ParameterCarrier<string> description, ParameterCarrier<bool> isOnlineNotification);
    }
}
