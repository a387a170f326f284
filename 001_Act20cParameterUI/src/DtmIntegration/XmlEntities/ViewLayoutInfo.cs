/*
 * Base of view layouts: the view's id, its help context id, and whether label widths are sized
 * automatically (false when absent).
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Act20cParameterUI.DtmIntegration.XmlEntities
{
    [ComVisible(false)]
    public class ViewLayoutInfo
    {
        [XmlAttribute(AttributeName = "viewId")]
        public string ViewId { get; set; }
        [XmlAttribute(AttributeName = "helpContextId")]
        public string HelpContextId { get; set; }
        [XmlAttribute(AttributeName = "autoSizeLabelWidths")]
        public bool AutoSizeLabelWidths { get; set; }

    }
}
