using Cynorix.Dtm;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Telsarel.CANopen.DataTypes.PrivateMessages
{
    /// <summary>
    /// Response for retrieving bus mapping info.
    /// </summary>
    [DataContract]
    public class GetBusMappingInfoResponse : DtmResponseMessage
    {
        /// <summary>
        /// List of BusMappingItems.
        /// </summary>
        [DataMember]
        public IEnumerable<MappingInfo> MappingInfos { get; set; }
    }
}
