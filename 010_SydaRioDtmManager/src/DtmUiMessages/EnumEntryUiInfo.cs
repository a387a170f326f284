/*
 * Serializable description of one enumeration entry: an integer index, a display caption and an
 * arbitrary object tag.
 */
using System.Runtime.Serialization;
using SydaRio.DtmManager.DtmUiMessages;

namespace SydaRio.DtmManager.DtmUiMessages
{
    [DataContract]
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
