/*
 * Layout entry of a bit-enumerated parameter control; beyond the inherited parameter fields, it
 * has optional elements for label line count, validator and bit enumerator list.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace ACT20MParameterInput.DtmIntegration.XmlEntities
{
    [ComVisible(false)]
    public class FdtBitEnumeratedControlInfo : FdtParameterControlInfo
    {
        [XmlElement]
        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }
        [XmlElement]
        public ValidatorInfo Validator { get; set; }
        [XmlElement]
        public BitEnumeratorListInfo BitEnumeratorList { get; set; }

    }
}
