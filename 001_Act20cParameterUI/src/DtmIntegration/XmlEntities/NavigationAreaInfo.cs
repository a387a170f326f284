/*
 * XML entity for the navigation area: its top-level Entry elements, each possibly nesting more,
 * and the hide attribute kept as raw text.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Act20cParameterUI.DtmIntegration.XmlEntities
{
    [ComVisible(false)]
    public class NavigationAreaInfo
    {
        [XmlElement(Type = typeof(EntryInfo), ElementName = "Entry")]
        public EntryInfo[] Entries { get; set; }

        [XmlAttribute(AttributeName = "hide")]
        public string Hide { get; set; }
    }
}
