/*
 * One selectable entry of a choice list, read from XML attributes: the tag that identifies it and
 * the caption shown for it.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace ACT20MParameterInput.DtmIntegration.XmlEntities
{
    [ComVisible(false)]
    public class ChoiceInfo
    {
        [XmlAttribute(AttributeName = "tag")]
        public string Tag { get; set; }
        [XmlAttribute(AttributeName = "caption")]
        public string Caption { get; set; }

    }
}
