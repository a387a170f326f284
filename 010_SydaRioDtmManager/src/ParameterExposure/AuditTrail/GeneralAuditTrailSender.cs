using Cynorix.Dtm.CommonComponent.Contract;
using Fdt.Frame.AuditTrail;
using SydaRio.DtmManager.Globalization;

namespace SydaRio.DtmManager.ParameterExposure.AuditTrail
{
    /// <summary>
    /// This class describes an audit trail sender class which sends a general audit trail notification with the given message.
    /// </summary>
    public sealed class GeneralAuditTrailSender : AuditTrailSender
    {
        /// <summary>
        /// The message to send.
        /// </summary>
        private readonly string _message;

        /// <summary>
        /// Gets or sets the descriptor.
        /// </summary>
        /// <value>
        /// The descriptor.
        /// </value>
        public ResourceToken DescriptorToken { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneralAuditTrailSender"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="dtmComponent">The <see cref="IDtmComponent"/>.</param>
        /// <param name="resourceProvider">The <see cref="IResourceProvider"/>.</param>
        /// <param name="descriptionToken">The <see cref="ResourceToken"/> which describes the event which causes this sender to send the associated <see cref="AuditTrailNotification"/>.</param>
        /// <param name="isOnlineNotification">If <code>true</code> the associated notification is an online notification, otherwise <code>false</code>.</param>
        public GeneralAuditTrailSender( string message, IDtmComponent dtmComponent, IResourceProvider resourceProvider, ResourceToken descriptionToken, bool isOnlineNotification)
            : base( dtmComponent, resourceProvider, descriptionToken, isOnlineNotification )
        {
            // The message is stored as given and passed on untranslated, unlike the descriptor.
            _message = message;
        }

        /// <summary>
        /// Builds a one-entry list holding a general notification for the stored message.
        /// </summary>
        protected override Fdt.FdtList<AuditTrailNotification> GetAuditTrailNotifications()
        {
            Fdt.FdtList<AuditTrailNotification> notifications = new Fdt.FdtList<AuditTrailNotification>();

            // DescriptorToken is the settable property here, not the token handed to the
            // constructor; it is translated when the notification is built.
            GeneralNotification message = new GeneralNotification( _message )
            {
                Descriptor = ResourceProvider.TranslateToken( DescriptorToken ),
            };

            // Exactly one notification is returned per call.
            notifications.Add( message );
            return notifications;
        }
    }
}
