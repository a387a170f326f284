/*
 * Builds the one FunctionEnd notification that the inherited SendAuditTrailNotification sends,
 * with the function name, its result state and a translated descriptor. A Failure result is sent
 * only when FailureInfo holds text; otherwise the list is withheld and nothing goes out.
 */
namespace SydaRio.DtmManager.ParameterExposure.AuditTrail
{
    using SydaRio.DtmManager.Globalization;

    using Fdt;
    using Cynorix.Dtm.CommonComponent.Contract;
    using Fdt.Frame.AuditTrail;


    /// <summary>
    /// Sender for the "FunctionEnd" audit trail event.
    /// </summary>
    public sealed class FunctionEndAuditTrailSender : FunctionAuditTrailSender
    {
        private readonly FunctionExecutionResultState _executionResult;
        
        public FunctionEndAuditTrailSender(string name, FunctionExecutionResultState executionResult, IDtmComponent dtmComponent, IResourceProvider resourceProvider, ResourceToken descriptionToken, bool isOnlineNotification)
            : base(name, dtmComponent, resourceProvider, descriptionToken, isOnlineNotification)
        {
            _executionResult = executionResult;
        }

        /// <summary>
        /// Read only for a Failure result, and it must be set before sending, because an empty
        /// value then suppresses the notification.
        /// </summary>
        public string FailureInfo { get; set; }

        protected override FdtList<AuditTrailNotification> GetAuditTrailNotifications()
        {
            var notifications = new FdtList<AuditTrailNotification>();
            
            // DescriptorToken is translated here, so it must be set on the sender before
            // SendAuditTrailNotification runs.
            var endNotification = new FunctionEndNotification(this.Name, this._executionResult) { Descriptor = ResourceProvider.TranslateToken(DescriptorToken) };

            // Only the failure notification allows for the failure info string.
            if (_executionResult == FunctionExecutionResultState.Failure)
            {
                if (string.IsNullOrEmpty(this.FailureInfo))
                {
                    // Returning null makes the base class skip Notify entirely.
                    return null;
                }

                endNotification.FailureInfo = this.FailureInfo; 
            }

            notifications.Add(endNotification);
            
            return notifications;
        }
    }
}
