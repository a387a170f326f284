/*
 * Describes one view as XML for XmlSerializer: attributes carry its label, layout manager and
 * divider flag, and child elements carry its controls. View-specific entities derive from it and
 * add their own attributes.
 */
using System.Xml.Serialization;

#pragma warning disable 1591

namespace ACT20MParameterInput.DtmIntegration.XmlEntities
{
    using ACT20MParameterInput.LimitsInputControl;
    using ACT20MParameterInput.ListBoxControl;
    using ACT20MParameterInput.TempSensorType;

    /// <summary>
    /// This XML class describes the representation of a view
    /// </summary>
    public class GenericViewInfo : ViewLayoutInfo
    {
        #region Public Properties

        /// <summary>
        /// XmlSerializer chooses the concrete control type by element name, so controls of mixed
        /// kinds can appear in any order under the view and end up in this one array in document
        /// order; when writing, each item's runtime type selects its element name, and a type not
        /// listed here cannot be written.
        /// </summary>
        [XmlElement(ElementName = "FdtBitEnumeratedControl", Type = typeof(FdtBitEnumeratedControlInfo))]
        [XmlElement(ElementName = "FdtButtonControl", Type = typeof(FdtButtonControlInfo))]
        [XmlElement(ElementName = "FdtIPAddressControl", Type = typeof(FdtIpAddressControlInfo))]
        [XmlElement(ElementName = "FdtPackedAsciiControl", Type = typeof(FdtPackedAsciiControlInfo))]
        [XmlElement(ElementName = "FdtImageControl", Type = typeof(FdtImageControlInfo))]
        [XmlElement(ElementName = "FdtTextControl", Type = typeof(FdtTextControlInfo))]
        [XmlElement(ElementName = "FdtComboBoxControl", Type = typeof(FdtComboBoxControlInfo))]
        [XmlElement(ElementName = "FdtStaticTextControl", Type = typeof(FdtStaticTextControlInfo))]
        [XmlElement(ElementName = "FdtCaptionControl", Type = typeof(FdtCaptionControlInfo))]
        [XmlElement(ElementName = "RangeControl", Type = typeof(RangeControlXmlEntity))]
        [XmlElement(ElementName = "FdtOptionControl", Type = typeof(FdtOptionControlInfo))]
        [XmlElement(ElementName = "TempSensorTypeControl", Type = typeof(TempSensorTypeXmlEntity))]
        [XmlElement(ElementName = "ListBoxControl", Type = typeof(ListBoxControlXmlEntity))]
        public FdtControlInfo[] FdtControls { get; set; }

        /// <summary>
        /// Like LayoutManager, this stays null when its attribute is absent.
        /// </summary>
        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }

        [XmlAttribute(AttributeName = "layoutManager")]
        public string LayoutManager { get; set; }

        /// <summary>
        /// Read from true, false, 1 or 0; a missing attribute leaves it false.
        /// </summary>
        [XmlAttribute(AttributeName = "verticalDivider")]
        public bool VerticalDivider { get; set; }

        #endregion
    }
}
