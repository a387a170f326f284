/*
 * The layout XML of a status row: the common parameter control attributes plus an optional initial
 * status name.
 */
namespace Act20cParameterUI.Controls.TableControl
{
    using System.Xml.Serialization;

    using Act20cParameterUI.DtmIntegration.XmlEntities;

    [System.Runtime.InteropServices.ComVisible(false)]
    public class MultiRadioControlXmlEntity : FdtParameterControlInfo
    {
        [XmlAttribute(AttributeName = "value")]
        public string Value { get; set; }
    }
}
