/*
 * XML entity for a GenericView element: its label, layout manager name, vertical divider flag and
 * a mixed list of controls. MapFdtControls walks that list and looks up a mapper by each entry's
 * runtime type.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Act20cParameterUI.Controls.TableControl;

namespace Act20cParameterUI.DtmIntegration.XmlEntities
{
    [ComVisible(false)]
    public class GenericViewInfo : ViewLayoutInfo
    {
        /// <summary>
        /// Each XmlElement attribute binds one element name to a concrete subclass, so the array
        /// keeps the document order of mixed controls. A new control element needs an entry here
        /// and a mapper registered for the same type; unlisted element names are skipped by the
        /// serializer, and listed types without a mapper are dropped by MapFdtControls.
        /// </summary>
        [XmlElement(ElementName = "FdtTextControl", Type = typeof(FdtTextControlInfo))]
        [XmlElement(ElementName = "FdtComboBoxControl", Type = typeof(FdtComboBoxControlInfo))]
        [XmlElement(ElementName = "FdtStaticTextControl", Type = typeof(FdtStaticTextControlInfo))]
        [XmlElement(ElementName = "FdtCaptionControl", Type = typeof(FdtCaptionControlInfo))]
        [XmlElement(ElementName = "FdtImageControl", Type = typeof(FdtImageControlInfo))]
        [XmlElement(ElementName = "FdtBitEnumeratedControl", Type = typeof(FdtBitEnumeratedControlInfo))]
        [XmlElement(ElementName = "FdtOptionControl", Type = typeof(FdtOptionControlInfo))]
        [XmlElement(ElementName = "FdtPackedAsciiControl", Type = typeof(FdtPackedAsciiControlInfo))]
        [XmlElement(ElementName = "FdtButtonControl", Type = typeof(FdtButtonControlInfo))]
        [XmlElement(ElementName = "FdtIPAddressControl", Type = typeof(FdtIpAddressControlInfo))]
        [XmlElement(ElementName = "TableHeaderControl", Type = typeof(TableHeaderControlXmlEntity))]
        [XmlElement(ElementName = "MultiRadioControl", Type = typeof(MultiRadioControlXmlEntity))]
        public FdtControlInfo[] FdtControls { get; set; }

        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }

        /// <summary>
        /// Kept as a string; the view mapper parses it into the LayoutManager enum.
        /// </summary>
        [XmlAttribute(AttributeName = "layoutManager")]
        public string LayoutManager { get; set; }

        [XmlAttribute(AttributeName = "verticalDivider")]
        public bool VerticalDivider { get; set; }
    }
}
