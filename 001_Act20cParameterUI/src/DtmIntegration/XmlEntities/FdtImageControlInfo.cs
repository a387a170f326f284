/*
 * Layout of an image. It names an action id and the image source, either as a path or as a
 * resource id. A missing height or width reads as 0, since neither has a Specified flag.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Act20cParameterUI.DtmIntegration.XmlEntities
{
    [ComVisible(false)]
    public class FdtImageControlInfo : FdtControlInfo
    {
        [XmlAttribute(AttributeName = "actionId")]
        public string ActionId { get; set; }
        [XmlAttribute(AttributeName = "height")]
        public int Height { get; set; }
        [XmlAttribute(AttributeName = "width")]
        public int Width { get; set; }
        [XmlAttribute(AttributeName = "imagePath")]
        public string ImagePath { get; set; }
        [XmlAttribute(AttributeName = "resourceId")]
        public string ResourceId { get; set; }

    }
}
