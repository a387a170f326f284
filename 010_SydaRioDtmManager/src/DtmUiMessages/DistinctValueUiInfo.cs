/*
 * Data-contract entry pairing an integer index and a caption with a value held in serialized form.
 */
namespace SydaRio.DtmManager.DtmUiMessages
{
    using System;
    using System.Runtime.Serialization;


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
