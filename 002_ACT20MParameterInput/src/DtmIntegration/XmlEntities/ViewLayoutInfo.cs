/*
 * Carries a view's layout settings as XML attributes when serialized with XmlSerializer: whether
 * label widths auto-size, a help context id and a view id.
 */
using System;
using System.Xml.Serialization;

namespace ACT20MParameterInput.DtmIntegration.XmlEntities
{
    public class ViewLayoutInfo
    {
        [XmlAttribute(AttributeName = "autoSizeLables")]
        public bool AutoSizeLabelWidths { get; set; }

        [XmlAttribute(AttributeName = "helpContextId")]
        public String HelpContextId { get; set; }

        [XmlAttribute(AttributeName = "viewId")]
        public String ViewId { get; set; }
    }
}
