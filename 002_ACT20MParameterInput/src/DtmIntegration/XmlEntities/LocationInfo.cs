/*
 * Placement of a control in a layout: a column, an X/Y location and a flag for starting a new row,
 * all read as XML attributes that default to 0 or false when absent.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace ACT20MParameterInput.DtmIntegration.XmlEntities
{
    [ComVisible(false)]
    public class LocationInfo
    {
        [XmlAttribute(AttributeName = "column")]
        public int Column { get; set; }
        [XmlAttribute(AttributeName = "locationX")]
        public int LocationX { get; set; }
        [XmlAttribute(AttributeName = "locationY")]
        public int LocationY { get; set; }
        [XmlAttribute(AttributeName = "newRow")]
        public bool NewRow { get; set; }

    }
}
