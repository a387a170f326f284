/*
 * Carries the header label texts read from a layout XML element. Each property maps to the named
 * attribute, and an absent attribute leaves its property null, which the mapper passes unchanged
 * into the view model.
 */
namespace Act20cParameterUI.Controls.TableControl
{
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;

    using Act20cParameterUI.DtmIntegration.XmlEntities;

    [System.Runtime.InteropServices.ComVisible(false)]
    public class TableHeaderControlXmlEntity : FdtControlInfo
    {
        [XmlAttribute(AttributeName = "labelRight")]
        public string LabelRight { get; set; }

        [XmlAttribute(AttributeName = "labelRightAnnex")]
        public string LabelRightAnnex { get; set; }

        [XmlAttribute(AttributeName = "labelLeft")]
        public string LabelLeft { get; set; }

        [XmlAttribute(AttributeName = "labelLeftAnnex")]
        public string LabelLeftAnnex { get; set; }
    }
}
