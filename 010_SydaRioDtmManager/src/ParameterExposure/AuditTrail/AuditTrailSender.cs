namespace SydaRio.DtmManager.ParameterExposure.AuditTrail
{
    using System.Linq;
    
    using SydaRio.DtmManager.Globalization;
    using SydaRio.DtmManager.FdtIntegration;

    using Fdt;
    using Cynorix.Datatypes;
    using Cynorix.Dtm.CommonComponent.Contract;
    using Fdt.Frame.AuditTrail;

    /// <summary>
    /// Base class for all AuditTrail components.
    /// </summary>
    public abstract class AuditTrailSender
    {
        /// <summary>
        /// Translated only when notifications exist, using ResourceProvider.
        /// </summary>
        private readonly ResourceToken _descriptionToken;
        private readonly bool _isOnlineNotification;
        private readonly IDtmComponent _dtmComponent;
    
        protected IResourceProvider ResourceProvider
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of an audit trail component.
        /// </summary>
        /// <param name="dtmComponent">The DtmComponent to use for the audit trail notification.</param>
        /// <param name="resourceProvider">The resource provider to use for the catpion tokens.</param>
        /// <param name="descriptionToken">The token for the description.</param>
        /// <param name="isOnlineNotification">If the notification is based off of online data.</param>
        protected AuditTrailSender(IDtmComponent dtmComponent, IResourceProvider resourceProvider, ResourceToken descriptionToken, bool isOnlineNotification)
        {
            _dtmComponent = dtmComponent;
            _descriptionToken = descriptionToken;
            _isOnlineNotification = isOnlineNotification;

            ResourceProvider = resourceProvider;
        }

        /// <summary>
        /// Sends an audit trail event to the AuditTrail interface if it is supported.
        /// </summary>
        public void SendAuditTrailNotification()
        {
            FdtList<AuditTrailNotification> notifications = this.GetAuditTrailNotifications();

            // A null or empty list sends nothing to the frame. Subclasses return null to suppress
            // the notice.
            if (notifications != null && notifications.Any())
            {
                var description = this.ResourceProvider.TranslateToken(this._descriptionToken);

                // A sender has to be instantiated for each adhoc report notification
                this._dtmComponent.FrameApplication.AuditTrail.Notify(notifications, description, this._isOnlineNotification);
            }
        }

        /// <summary>
        /// Generates an audit trail notification list(containing one or more notifications) to be sent.
        /// </summary>
        /// <returns>An initialized list of notifications, or null.</returns>
        /// <remarks>Called in SendAuditTrailNotification()</remarks>
        protected abstract FdtList<AuditTrailNotification> GetAuditTrailNotifications();

        protected ResourceToken C(string constant)
        {
            return new ResourceToken(constant);
        }

        protected ResourceToken T(string token)
        {
            return new ResourceToken("", token);
        }

        protected ResourceToken T(string module, string token)
        {
            return new ResourceToken(module, token);
        }
    }
}
