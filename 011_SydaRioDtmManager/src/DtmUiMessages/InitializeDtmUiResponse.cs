/*
 * Serializable reply to UI setup with a device name and two free text lines.
 */
using SydaRio.DtmManager.DtmUiMessages;

using Cynorix.Dtm;
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.DtmUiMessages
{
    [DataContract]
    public class InitializeDtmUiResponse : DtmResponseMessage
    {
        // ---------------------------------------------------------------------------------------------

        [DataMember]
        public string DeviceName { get; set; }

        /// <summary>
        /// Neither text line is given a value in this class, so unset lines arrive as null.
        /// </summary>
        [DataMember]
        public string DtmSpecificLine1 { get; set; }

        [DataMember]
        public string DtmSpecificLine2 { get; set; }
    }
}
