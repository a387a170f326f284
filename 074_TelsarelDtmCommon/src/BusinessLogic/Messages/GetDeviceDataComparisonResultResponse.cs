/*
 * Response wrapping the ComparisonResult given to the constructor. The private setter keeps the
 * result from being set by other code while still letting deserialization fill it.
 */
using System.Runtime.Serialization;

using Cynorix.Dtm;
using Cynorix.Dtm.Comparison;

namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    [DataContract]
    public class GetDeviceDataComparisonResultResponse : DtmResponseMessage
    {
        public GetDeviceDataComparisonResultResponse(ComparisonResult comparisonResult)
        {
            DeviceDataComparisonResult = comparisonResult;
        }

        [DataMember]
        public ComparisonResult DeviceDataComparisonResult { get; private set; }
    }
}
