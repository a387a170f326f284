/*
 * Base XML entity with the attributes shared by the control elements of a generic view, plus an
 * optional Location child element.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Act20cParameterUI.DtmIntegration.XmlEntities
{
    [ComVisible(false)]
    public class FdtControlInfo
    {
        public FdtControlInfo()
        {
            // Defaults to true so that an element without an enabled attribute counts as enabled;
            // XmlSerializer overwrites it only when the attribute is present.
            Enabled = true;
        }

        [XmlAttribute(AttributeName = "controlId")]
        public string ControlId { get; set; }

        [XmlAttribute(AttributeName = "groupType")]
        public string GroupType { get; set; }

        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }

        [XmlAttribute(AttributeName = "tag")]
        public string Tag { get; set; }

        [XmlAttribute(AttributeName = "enabled")]
        public bool Enabled { get; set; }

        [XmlElement]
        public LocationInfo Location { get; set; }
    }
}
