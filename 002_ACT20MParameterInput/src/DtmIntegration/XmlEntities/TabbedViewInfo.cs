/*
 * Tabbed container whose children may be generic views or further tabbed containers, told apart by
 * element name, so tabs can nest to any depth.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace ACT20MParameterInput.DtmIntegration.XmlEntities
{
    [ComVisible(false)]
    public class TabbedViewInfo : ViewLayoutInfo
    {
        [XmlElement(ElementName = "GenericView", Type = typeof(GenericViewInfo))]
        [XmlElement(ElementName = "TabbedContainer", Type = typeof(TabbedViewInfo))]
        public ViewLayoutInfo[] TabbedViews { get; set; }

    }
}
