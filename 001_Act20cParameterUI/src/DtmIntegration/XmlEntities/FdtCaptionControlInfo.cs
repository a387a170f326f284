/*
 * Layout of a caption, with an optional size override.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Act20cParameterUI.DtmIntegration.XmlEntities
{
    [ComVisible(false)]
    public class FdtCaptionControlInfo : FdtControlInfo
    {
        [XmlElement]
        public OverwriteSizeInfo OverwriteSize { get; set; }

    }
}
