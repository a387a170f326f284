/*
 * Layout entry of a button control; it adds the action id and tooltip text as XML attributes to
 * the inherited control fields.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace ACT20MParameterInput.DtmIntegration.XmlEntities
{
    [ComVisible(false)]
    public class FdtButtonControlInfo : FdtControlInfo
    {
        [XmlAttribute(AttributeName = "actionId")]
        public string ActionId { get; set; }
        [XmlAttribute(AttributeName = "tooltip")]
        public string Tooltip { get; set; }

    }
}
