/*
 * XML root element ViewData, holding the control data entries in document order; with no entries,
 * the array stays null.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace ACT20MParameterInput.DtmIntegration.XmlEntities
{
    [XmlRoot(ElementName = "ViewData")]
    [ComVisible(false)]
    public class ViewDataInfo
    {
        [XmlElement(ElementName = "ControlData", Type = typeof(ControlDataInfo))]
        public ControlDataInfo[] ControlData { get; set; }

    }
}
