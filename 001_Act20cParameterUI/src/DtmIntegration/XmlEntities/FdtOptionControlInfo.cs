/*
 * Layout of an option control: an optional label-line override and the choices offered.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Act20cParameterUI.DtmIntegration.XmlEntities
{
    [ComVisible(false)]
    public class FdtOptionControlInfo : FdtParameterControlInfo
    {
        [XmlElement]
        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }
        [XmlElement]
        public ChoiceCollectionInfo ChoiceCollection { get; set; }

    }
}
