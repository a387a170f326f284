// Stand-in for Cynorix.Dtm.DeviceScanValue, an FDT 2 value a scan reports, with its semantic id (only what the parts call).
using System.Runtime.Serialization;

namespace Cynorix.Dtm
{
    [DataContract]
    public class DeviceScanValue
    {
        public DeviceScanValue()
        {
        }

        public DeviceScanValue(string semanticId, string value)
        {
            SemanticId = semanticId;
            Value = value;
        }

        [DataMember]
        public string SemanticId { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
