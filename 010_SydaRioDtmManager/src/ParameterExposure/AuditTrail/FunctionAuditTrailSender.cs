namespace SydaRio.DtmManager.ParameterExposure.AuditTrail
{
    using SydaRio.DtmManager.Globalization;
    using Cynorix.Dtm.CommonComponent.Contract;

    /// <summary>
    /// Base class used for audit trail functions (Unloading, downloading).
    /// </summary>
    public abstract class FunctionAuditTrailSender : AuditTrailSender
    {
        /// <summary>
        /// Gets or sets the name of an audit trail function.
        /// </summary>
        protected string Name
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Translated in FunctionEndAuditTrailSender into the notification's Descriptor. It must be
        /// set before sending.
        /// </summary>
        public ResourceToken DescriptorToken { get; set; }

        /// <summary>
        /// Initializes a new instance of a function audit trail sender.
        /// </summary>
        /// <param name="name">The name of the function.</param>
        /// <param name="dtmComponent">The DtmComponent to use for the audit trail.</param>
        /// <param name="resourceProvider">The resource provider to use for the catpion tokens.</param>
        /// <param name="descriptionToken">The token for the description.</param>
        /// <param name="isOnlineNotification">If the notification is based off of online data or offline data.</param>
        protected FunctionAuditTrailSender(string name, IDtmComponent dtmComponent, IResourceProvider resourceProvider, ResourceToken descriptionToken, bool isOnlineNotification)
            : base(dtmComponent, resourceProvider, descriptionToken, isOnlineNotification)
        {
            // Name is fixed once constructed and is passed as the function name in notifications.
            this.Name = name;
        }
    }
}
