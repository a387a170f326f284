/*
 * Layout entry of a text parameter control, with a string length and an auto-size flag as
 * attributes, plus optional size, label line and validator elements; absent attributes deserialize
 * to 0 and false.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace ACT20MParameterInput.DtmIntegration.XmlEntities
{
    [ComVisible(false)]
    public class FdtTextControlInfo : FdtParameterControlInfo
    {
        [XmlAttribute(AttributeName = "stringLength")]
        public int StringLength { get; set; }

        [XmlAttribute(AttributeName = "autoSize")]
        public bool AutoSize { get; set; }

        [XmlElement]
        public OverwriteSizeInfo OverwriteSize { get; set; }

        [XmlElement]
        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }

        [XmlElement]
        public ValidatorInfo Validator { get; set; }
    }
}
