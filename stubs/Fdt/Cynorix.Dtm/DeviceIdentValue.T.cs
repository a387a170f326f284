// Stand-in for Cynorix.Dtm.DeviceIdentValue<T>, an FDT 2 identification value with its semantic id (only what the parts call).
using System.Runtime.Serialization;

namespace Cynorix.Dtm
{
    [DataContract]
    public class DeviceIdentValue<T>
    {
        public DeviceIdentValue()
        {
        }

        public DeviceIdentValue(string semanticId, T value)
        {
            SemanticId = semanticId;
            Value = value;
        }

        [DataMember]
        public string SemanticId { get; set; }

        [DataMember]
        public T Value { get; set; }
    }
}
