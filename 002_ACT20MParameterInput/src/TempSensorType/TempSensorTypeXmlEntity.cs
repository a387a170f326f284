namespace ACT20MParameterInput.TempSensorType
{
    using System.Xml.Serialization;
    using ACT20MParameterInput.DtmIntegration.XmlEntities;

    /// <summary>
    /// Layout of a TempSensorTypeControl: the input type (label) with the tags and choices of its
    /// sub type and connection type parameters.
    /// </summary>
    public class TempSensorTypeXmlEntity : FdtControlInfo
    {
        [XmlAttribute(AttributeName = "subTypeTag")]
        public string SubTypeTag { get; set; }

        [XmlAttribute(AttributeName = "connTypeTag")]
        public string ConnTypeTag { get; set; }

        [XmlAttribute(AttributeName = "connTypeDisabled")]
        public bool ConnTypeDisabled { get; set; }

        [XmlElement]
        public ChoiceCollectionInfo SubTypeChoices { get; set; }

        [XmlElement]
        public ChoiceCollectionInfo ConnTypeChoices { get; set; }
    }
}
