/*
 * Layout of a combo box: an optional size override, an optional label-line override and the
 * choices it offers.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Act20cParameterUI.DtmIntegration.XmlEntities
{
    [ComVisible(false)]
    public class FdtComboBoxControlInfo : FdtParameterControlInfo
    {
        [XmlElement]
        public OverwriteSizeInfo OverwriteSize { get; set; }
        [XmlElement]
        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }
        [XmlElement]
        public ChoiceCollectionInfo ChoiceCollection { get; set; }

    }
}
