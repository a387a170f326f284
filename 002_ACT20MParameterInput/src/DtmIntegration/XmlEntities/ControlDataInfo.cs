/*
 * Holds the state of one control as read from a ControlData XML element.
 * ViewModelMapper.MapControlData finds every view model carrying this object's tag and passes the
 * object to the mapper registered for that view model's type.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace ACT20MParameterInput.DtmIntegration.XmlEntities
{
    [XmlRoot(ElementName = "ControlData")]
    [ComVisible(false)]
    public class ControlDataInfo
    {
        /// <summary>
        /// Every control sharing this tag receives the same data, because the lookup can return
        /// several controls.
        /// </summary>
        [XmlAttribute(AttributeName = "tag")]
        public string Tag { get; set; }
        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }
        [XmlAttribute(AttributeName = "enabled")]
        public bool Enabled { get; set; }

        /// <summary>
        /// The XML serializer sets this only when the enabled attribute is present, so a false
        /// Enabled with this false means unspecified, not disabled.
        /// </summary>
        [XmlIgnore]
        public bool EnabledSpecified { get; set; }
        [XmlAttribute(AttributeName = "value")]
        public string Value { get; set; }
        [XmlAttribute(AttributeName = "unit")]
        public string Unit { get; set; }
        [XmlAttribute(AttributeName = "modified")]
        public bool Modified { get; set; }

        [XmlIgnore]
        public bool ModifiedSpecified { get; set; }
        [XmlAttribute(AttributeName = "refreshing")]
        public bool Refreshing { get; set; }

        [XmlIgnore]
        public bool RefreshingSpecified { get; set; }
        [XmlAttribute(AttributeName = "available")]
        public bool Available { get; set; }

        [XmlIgnore]
        public bool AvailableSpecified { get; set; }
        [XmlAttribute(AttributeName = "semanticError")]
        public string SemanticError { get; set; }
        [XmlAttribute(AttributeName = "inconsistentFlag")]
        public string InconsistentFlag { get; set; }
        [XmlAttribute(AttributeName = "tooltip")]
        public string Tooltip { get; set; }
        [XmlAttribute(AttributeName = "visible")]
        public bool Visible { get; set; }

        [XmlIgnore]
        public bool VisibleSpecified { get; set; }
        [XmlAttribute(AttributeName = "stringLength")]
        public int StringLength { get; set; }

        /// <summary>
        /// TextControlDataMapper copies StringLength only when this is true, so an absent attribute
        /// keeps the length taken from the layout.
        /// </summary>
        [XmlIgnore]
        public bool StringLengthSpecified { get; set; }
        [XmlAttribute(AttributeName = "height")]
        public int Height { get; set; }

        [XmlIgnore]
        public bool HeightSpecified { get; set; }
        [XmlAttribute(AttributeName = "width")]
        public int Width { get; set; }

        [XmlIgnore]
        public bool WidthSpecified { get; set; }
        [XmlAttribute(AttributeName = "imagePath")]
        public string ImagePath { get; set; }
        [XmlAttribute(AttributeName = "resourceId")]
        public string ResourceId { get; set; }
        /// <summary>
        /// Read from a child element; TextControlDataMapper builds a validator from it and replaces
        /// the current one only when that result is non-null.
        /// </summary>
        [XmlElement]
        public ValidatorInfo Validator { get; set; }
        [XmlElement]
        public ChoiceCollectionInfo ChoiceCollection { get; set; }

    }
}
