/*
 * The BitEnumerator child elements, in document order; null when there are none.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Act20cParameterUI.DtmIntegration.XmlEntities
{
    [ComVisible(false)]
    public class BitEnumeratorListInfo
    {
        [XmlElement(ElementName = "BitEnumerator", Type = typeof(BitEnumeratorInfo))]
        public BitEnumeratorInfo[] BitEnumerators { get; set; }

    }
}
