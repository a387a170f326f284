/*
 * Common base of controls that show a parameter, adding a tooltip and a unit to the plain control
 * layout.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Act20cParameterUI.DtmIntegration.XmlEntities
{
    [ComVisible(false)]
    public class FdtParameterControlInfo : FdtControlInfo
    {
        [XmlAttribute(AttributeName = "tooltip")]
        public string Tooltip { get; set; }
        [XmlAttribute(AttributeName = "unit")]
        public string Unit { get; set; }

    }
}
