using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Act20cParameterUI.DtmIntegration.XmlEntities
{
    /// <summary>
    /// The DTM's status, read by ReadDtmStatusInfo. Helper compares state with Online, ignoring
    /// case, and parses userLevel as a user role.
    /// </summary>
    [XmlRoot(ElementName = "DtmInfo")]
    [ComVisible(false)]
    public class DtmInfo
    {
        [XmlAttribute(AttributeName = "state")]
        public string State { get; set; }
        [XmlAttribute(AttributeName = "dataSetState")]
        public string DataSetState { get; set; }
        [XmlAttribute(AttributeName = "userLevel")]
        public string UserLevel { get; set; }
        [XmlAttribute(AttributeName = "dtmName")]
        public string DtmName { get; set; }
        [XmlAttribute(AttributeName = "isCommunicating")]
        public bool IsCommunicating { get; set; }

        /// <summary>
        /// True only when isCommunicating was present; IsCommunicating alone reads false both when
        /// it is absent and when it is false.
        /// </summary>
        [XmlIgnore]
        public bool IsCommunicatingSpecified { get; set; }
        [XmlAttribute(AttributeName = "isPrivateDialogEnabled")]
        public bool IsPrivateDialogEnabled { get; set; }

        [XmlIgnore]
        public bool IsPrivateDialogEnabledSpecified { get; set; }

    }
}
