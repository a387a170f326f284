using Cynorix.Dtm.CommonComponent.Contract;
using Fdt.Frame.AuditTrail;
using SydaRio.DtmManager.Globalization;

namespace SydaRio.DtmManager.ParameterExposure.AuditTrail
{
    /// <summary>
    /// This class provides the functionality to send a function start notification to the audit trail service.
    /// </summary>
    public sealed class FunctionStartAuditTrailSender : FunctionAuditTrailSender
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionStartAuditTrailSender"/> class.
        /// </summary>
        /// <param name="name">The name of the function (on the DTM).</param>
        /// <param name="dtmComponent">The <see cref="IDtmComponent"/>.</param>
        /// <param name="resourceProvider">The <see cref="IResourceProvider"/>.</param>
        /// <param name="descriptionToken">The <see cref="ResourceToken"/> which describes the event which causes this sender to send the associated <see cref="AuditTrailNotification"/>.</param>
        /// <param name="isOnlineNotification">If <code>true</code> the associated notification is an online notification, otherwise <code>false</code>.</param>
        public FunctionStartAuditTrailSender(string name, IDtmComponent dtmComponent, IResourceProvider resourceProvider, ResourceToken descriptionToken, bool isOnlineNotification )
            : base( name, dtmComponent, resourceProvider, descriptionToken, isOnlineNotification )
        {
        }

        /// <summary>
        /// This method generates the function start audit trail notification.
        /// </summary>
        /// <returns>A list wich contains exactly one function start audit trail notification.</returns>
        protected override Fdt.FdtList<AuditTrailNotification> GetAuditTrailNotifications()
        {
            // A fresh list is built on every call, so callers may keep or change the result
            // without affecting later calls.
            Fdt.FdtList<AuditTrailNotification> notifications = new Fdt.FdtList<AuditTrailNotification>();

            // The descriptor is translated at send time, so it follows the current language rather
            // than the language at construction.
            FunctionStartNotification message = new FunctionStartNotification( Name )
            {
                Descriptor = ResourceProvider.TranslateToken( this.DescriptorToken )
            };

            // Exactly one notification is returned per call; callers can rely on a single-entry
            // list.
            notifications.Add( message );
            return notifications;
        }
    }
}
