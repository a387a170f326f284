using Cynorix.Dtm;
using System.Runtime.Serialization;

namespace Telsarel.CANopen.DataTypes.PrivateMessages
{
    /// <summary>
    /// Request for retrieving bus mapping info.
    /// </summary>
    [DataContract]
    public class GetBusMappingInfoRequest : DtmRequestMessage
    {
        /// <summary>
        /// Process Data Range End. This is used to calculate the multiplexing filter.
        /// </summary>
        [DataMember]
        public int ProcessDataRangeEnd { get; set; }
    }
}
