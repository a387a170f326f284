/*
 * Layout entity for a range control, read from XML, that adds the unit and the low and high limits
 * as text attributes.
 */
namespace ACT20MParameterInput.LimitsInputControl
{
    using System.Xml.Serialization;
    using ACT20MParameterInput.DtmIntegration.XmlEntities;

    public class RangeControlXmlEntity : FdtControlInfo
    {
        [XmlAttribute(AttributeName = "unit")]
        public string Unit { get; set; }

        [XmlAttribute(AttributeName = "low")]
        public string LowLimit { get; set; }

        [XmlAttribute(AttributeName = "high")]
        public string HighLimit { get; set; }
    }
}
