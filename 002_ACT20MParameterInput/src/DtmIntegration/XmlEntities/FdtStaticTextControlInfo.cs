/*
 * Layout entry of a static text control, with optional overrides of its size and of its label line
 * count.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace ACT20MParameterInput.DtmIntegration.XmlEntities
{
    [ComVisible(false)]
    public class FdtStaticTextControlInfo : FdtControlInfo
    {
        [XmlElement]
        public OverwriteSizeInfo OverwriteSize { get; set; }
        [XmlElement]
        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }

    }
}
