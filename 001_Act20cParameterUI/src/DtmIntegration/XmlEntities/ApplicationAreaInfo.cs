/*
 * XML entity for the application area: an enableIconTooltip flag and a mixed view list, where
 * GenericView elements become GenericViewInfo and TabbedContainer elements become TabbedViewInfo.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Act20cParameterUI.DtmIntegration.XmlEntities
{
    [ComVisible(false)]
    public class ApplicationAreaInfo
    {
        [XmlAttribute(AttributeName = "enableIconTooltip")]
        public bool EnableIconTooltip { get; set; }

        [XmlElement(ElementName = "GenericView", Type = typeof(GenericViewInfo))]
        [XmlElement(ElementName = "TabbedContainer", Type = typeof(TabbedViewInfo))]
        public ViewLayoutInfo[] ApplicationViews { get; set; }
    }
}
