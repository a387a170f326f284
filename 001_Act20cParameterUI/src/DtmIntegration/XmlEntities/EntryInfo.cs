/*
 * XML entity for one navigation entry. Nested Entry elements deserialize recursively into the same
 * type, forming a tree, and each entry carries the id of its assigned application view.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Act20cParameterUI.DtmIntegration.XmlEntities
{
    [ComVisible(false)]
    public class EntryInfo
    {
        [XmlAttribute(AttributeName = "assignedApplicationViewId")]
        public string AssignedApplicationViewId { get; set; }

        [XmlElement(Type = typeof(EntryInfo), ElementName = "Entry")]
        public EntryInfo[] Entries { get; set; }

        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }

        [XmlAttribute(AttributeName = "tag")]
        public string Tag { get; set; }
    }
}
