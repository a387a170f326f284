using System;
using System.Runtime.Serialization;

namespace Telsarel.Dtm.Act20cCM.Shared.Messages
{
    /// <summary>
    ///     Object to request a reset of the condition monitoring data.
    /// </summary>
    [DataContract]
    public class CmResetConditionMonitoringDataRequest : SydaRio.DtmManager.DtmUiMessages.RequestBase
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="CmResetConditionMonitoringDataRequest" /> class.
        /// </summary>
        /// <param name="invokeId">
        ///     The invoke id.
        /// </param>
        /// <param name="resetInfo">
        ///     The info which monitoring data should be reset.
        /// </param>
        public CmResetConditionMonitoringDataRequest(Guid invokeId, ResetConditionMonitoringInfo resetInfo)
            : base(invokeId)
        {
            // Stored as given. Each true flag selects one counter or value to reset. With every
            // flag false, nothing is selected.
            this.ResetConditionMonitoringInfo = resetInfo;
        }

        /// <summary>
        ///     Gets the reset Condition Monitoring Info.
        /// </summary>
        [DataMember(IsRequired = true)]
        public ResetConditionMonitoringInfo ResetConditionMonitoringInfo { get; private set; }
    }
}
