/*
 * Serializable UI entry for an enumeration value. Because Tag is typed as object, the KnownType
 * attribute lets EnumerationTag instances serialize.
 */
using SydaRio.DtmManager.Parameter;
using System.Runtime.Serialization;


namespace SydaRio.DtmManager.DtmUiMessages
{
    [DataContract]
    [KnownType(typeof(SydaRio.DtmManager.Parameter.Types.Core.EnumerationTag))]
    public class EnumEntryUiInfo
    {
        [DataMember]
        public int Index { get; set; }

        [DataMember]
        public string Caption { get; set; }

        [DataMember]
        public object Tag { get; set; }
    }
}
