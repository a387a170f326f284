/*
 * Data-contract response returning a device name and two further text lines, all plain strings
 * that stay null unless set.
 */
namespace SydaRio.DtmManager.DtmUiMessages
{
    using Cynorix.Dtm;
    using System.Runtime.Serialization;

    [DataContract]
    public class InitializeDtmUiResponse : DtmResponseMessage
    {
        [DataMember]
        public string DeviceName { get; set; }

        [DataMember]
        public string DtmSpecificLine1 { get; set; }

        [DataMember]
        public string DtmSpecificLine2 { get; set; }
    }
}
