namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    using System;
    using System.Runtime.Serialization;
    using SydaRio.DtmManager.DtmUiMessages;
    using Cynorix.Dtm;
    using Cynorix.Dtm.Comparison;

    /// <summary>
    /// The get device data comparison result request
    /// </summary>
    [DataContract]
    public class GetDeviceDataComparisonResultRequest : RequestBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetDeviceDataComparisonResultRequest" /> class.
        /// </summary>
        /// <param name="invokeId">The invoke identifier.</param>
        public GetDeviceDataComparisonResultRequest(Guid invokeId)
            : base(invokeId)
        {
        }
    }

    /// <summary>
    /// The get device data comparison result response
    /// </summary>
    [DataContract]
    public class GetDeviceDataComparisonResultResponse : DtmResponseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetDeviceDataComparisonResultResponse"/> class.
        /// </summary>
        /// <param name="comparisonResult">The comparison result.</param>
        public GetDeviceDataComparisonResultResponse(ComparisonResult comparisonResult)
        {
            // Stored as given. A null comparison result is sent as null.
            this.DeviceDataComparisonResult = comparisonResult;
        }

        /// <summary>
        /// Gets the device data comparison result.
        /// </summary>
        /// <value>
        /// The device data comparison result.
        /// </value>
        [DataMember]
        public ComparisonResult DeviceDataComparisonResult
        {
            get;
            private set;
        }
    }
}
