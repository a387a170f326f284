/*
 * One bit of a bit-enumerated control: the bit value as an unsigned integer, with its label and
 * tooltip.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Act20cParameterUI.DtmIntegration.XmlEntities
{
    [ComVisible(false)]
    public class BitEnumeratorInfo
    {
        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }
        [XmlAttribute(AttributeName = "tooltip")]
        public string Tooltip { get; set; }
        [XmlAttribute(AttributeName = "value")]
        public uint Value { get; set; }

    }
}
