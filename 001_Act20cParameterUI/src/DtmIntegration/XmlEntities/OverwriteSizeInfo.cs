/*
 * Overrides a control's height and width; a missing attribute reads as 0.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Act20cParameterUI.DtmIntegration.XmlEntities
{
    [ComVisible(false)]
    public class OverwriteSizeInfo
    {
        [XmlAttribute(AttributeName = "controlHeight")]
        public int ControlHeight { get; set; }
        [XmlAttribute(AttributeName = "controlWidth")]
        public int ControlWidth { get; set; }

    }
}
