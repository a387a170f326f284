/*
 * Shapes for XML-serialized control layout entries. Each property maps to a named XML attribute or
 * a child element. A base entry carries id, group, label, tag, enabled flag and location.
 * Parameter entries add tooltip and unit, and combo-box entries add choices and overrides.
 */
using System.Xml.Serialization;

namespace ACT20MParameterInput.DtmIntegration.XmlEntities
{
    public class FdtControlInfo
    {
        public FdtControlInfo()
        {
            // Set here because deserialization assigns only the attributes that are present, so a
            // missing "enabled" leaves the control enabled.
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

    public class FdtParameterControlInfo : FdtControlInfo
    {
        [XmlAttribute(AttributeName = "tooltip")]
        public string Tooltip { get; set; }

        [XmlAttribute(AttributeName = "unit")]
        public string Unit { get; set; }
    }

    public class FdtComboBoxControlInfo : FdtParameterControlInfo
    {
        [XmlElement]
        public ChoiceCollectionInfo ChoiceCollection { get; set; }

        [XmlElement]
        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }

        [XmlElement]
        public OverwriteSizeInfo OverwriteSize { get; set; }
    }
}
