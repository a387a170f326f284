using System.Collections.Generic;
using Cynorix.Dtm.CommonComponent.Contract;
using Fdt.Frame.AuditTrail;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types.Online;

namespace SydaRio.DtmManager.ParameterExposure.AuditTrail
{
    /// <summary>
    /// This class provides the functionality to send a parameter changed notification to the audit trail service.
    /// </summary>
    public sealed class ParameterChangedAuditTrailSender : AuditTrailSender
    {
        /// <summary>
        /// The working copy.
        /// </summary>
        private readonly IWorkingCopy _workingCopy;

        /// <summary>
        /// The parameter descriptions before changed.
        /// </summary>
        private readonly IList<ParameterDescription> _parameterDescriptionsBeforeChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterChangedAuditTrailSender"/> class.
        /// </summary>
        /// <param name="workingCopy">The <see cref="IWorkingCopy"/> on which the parameters are handled.</param>
        /// <param name="parameterDescriptions">The parameter descriptions before changed.</param>
        /// <param name="dtmComponent">The <see cref="IDtmComponent"/>.</param>
        /// <param name="resourceProvider">The <see cref="IResourceProvider"/>.</param>
        /// <param name="descriptionToken">A <see cref="ResourceToken"/> which describes the event which causes this sender to send the associated <see cref="AuditTrailNotification"/>.</param>
        /// <param name="isOnlineNotification">If <code>true</code> the associated notification is an online notification, otherwise <code>false</code>.</param>
        public ParameterChangedAuditTrailSender(IWorkingCopy workingCopy, IList<ParameterDescription> parameterDescriptions, IDtmComponent dtmComponent, IResourceProvider resourceProvider, ResourceToken descriptionToken, bool isOnlineNotification )
            : base( dtmComponent, resourceProvider, descriptionToken, isOnlineNotification )
        {
            // The working copy is read only when notifications are built, so it must still hold
            // the new values at that time.
            _workingCopy = workingCopy;
            // These descriptions are the snapshot taken before the change; they are compared
            // against the current working copy values.
            _parameterDescriptionsBeforeChanged = parameterDescriptions;
        }

        /// <summary>
        /// This method generates the audit trail notification list with all parameter changes which requires a notification.
        /// </summary>
        /// <returns>A list containing all audit trail notification required by the functionality.</returns>
        protected override Fdt.FdtList<AuditTrailNotification> GetAuditTrailNotifications()
        {
            // An empty list is returned when nothing really changed, so no notification is sent
            // for unchanged parameters.
            Fdt.FdtList<AuditTrailNotification> notifications = new Fdt.FdtList<AuditTrailNotification>();

            // Only parameters present in the snapshot are checked; parameters changed but absent
            // from it are never reported.
            foreach (ParameterDescription oldParameterDescription in _parameterDescriptionsBeforeChanged)
            {
                // Parameters that are missing or not online value parameters are skipped silently.
                OnlineValueParameter onlineValueParameter = _workingCopy.ParameterAccess.GetParameter( oldParameterDescription.Name ) as OnlineValueParameter;
                if ( onlineValueParameter != null )
                {
                    // The new description is built the same way as the stored one, so string
                    // comparison of value and unit is meaningful.
                    ParameterDescription newParameterDescription = CreateParameterDescription( onlineValueParameter );

                    // Only send a notification if parameter value or unit have really changed.
                    if ( !( oldParameterDescription.Value == newParameterDescription.Value )
                         || !( oldParameterDescription.Unit == newParameterDescription.Unit ) )
                    {
                        // One notification per changed parameter, carrying both old and new
                        // description.
                        notifications.Add( new ParameterChangeNotification( oldParameterDescription, newParameterDescription ) );
                    }
                }
            }

            return notifications;
        }

        /// <summary>
        /// Builds a description of the current state of one online parameter, with texts in the
        /// current language.
        /// </summary>
        private ParameterDescription CreateParameterDescription( OnlineValueParameter onlineParameter )
        {
            string name = onlineParameter.Id;
            // An insecure value is written as "?", so a change from a known value to an insecure
            // one still counts as a change, for example "12" to "?".
            string value = onlineParameter.IsInsecure ? "?" : onlineParameter.GetValue().ToString();
            // Unit and label are translated, so a language change between snapshot and send can
            // show up as a unit change.
            string unit = ResourceProvider.TranslateToken( onlineParameter.Unit );
            string descriptor = ResourceProvider.TranslateToken( onlineParameter.Label );
            return new ParameterDescription( name, value, unit )
            {
                Descriptor = descriptor
            };
        }
    }
}
