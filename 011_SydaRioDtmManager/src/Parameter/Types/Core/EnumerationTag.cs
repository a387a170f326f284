/*
 * A data contract carrying a group label and a tooltip text, both serialized.
 */
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.Parameter.Types.Core
{
    [DataContract]
    public class EnumerationTag
    {
        [DataMember]
        public string GroupLabel { get; set; }

        [DataMember]
        public string Tooltip { get; set; }
    }
}
