using System.Runtime.Serialization;

namespace Telsarel.Dtm.Act20cCM.Shared.Messages
{
    /// <summary>
    ///  Container to transfer info what condition monitoring datas should be reseted.
    /// </summary>
    [DataContract]
    public class ResetConditionMonitoringInfo
    {
        /// <summary>
        ///     Gets or sets the value whether or not to reset the high high count.
        /// </summary>
        [DataMember]
        public bool HighHighCount { get; set; }

        /// <summary>
        ///     Gets or sets the value whether or not to reset the high count.
        /// </summary>
        [DataMember]
        public bool HighCount { get; set; }

        /// <summary>
        ///     Gets or sets the value whether or not to reset the low count.
        /// </summary>
        [DataMember]
        public bool LowCount { get; set; }

        /// <summary>
        ///     Gets or sets the value whether or not to reset the low low count.
        /// </summary>
        [DataMember]
        public bool LowLowCount { get; set; }

        /// <summary>
        ///     Gets or sets the value whether or not to reset the high high max.
        /// </summary>
        [DataMember]
        public bool HighHighMax { get; set; }

        /// <summary>
        ///     Gets or sets the value whether or not to reset the low low min.
        /// </summary>
        [DataMember]
        public bool LowLowMin { get; set; }

        /// <summary>
        ///     Gets or sets the value whether or not to reset the number of starts.
        /// </summary>
        [DataMember]
        public bool NumberOfStarts { get; set; }

        /// <summary>
        ///     Gets or sets the value whether or not to reset the operation time.
        /// </summary>
        [DataMember]
        public bool OperationTime { get; set; }
    }
}
