/*
 * Serializable UI entry for one distinct value: its index, its display caption and its serialized
 * value.
 */
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.DtmUiMessages
{
    [DataContract]
    public class DistinctValueUiInfo
    {
        [DataMember]
        public int Index { get; set; }

        [DataMember]
        public string Caption { get; set; }

        [DataMember]
        public SerializedValue SerializedValue { get; set; }
    }
}
