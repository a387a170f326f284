using ACT20MParameterInput.DtmIntegration.XmlEntities;
using System.Xml.Serialization;

#pragma warning disable 1591

namespace ACT20MParameterInput.PR3114Identification
{
    /// <summary>
    /// This XML contains the structures of the sample view.
    /// </summary>
    public class PR3114IdentificationXmlEntity : GenericViewInfo
    {
        /// <summary>
        /// Null when the view description has no someAttribute.
        /// </summary>
        [XmlAttribute(AttributeName = "someAttribute")]
        public string SomeAttribute { get; set; }
    }
}
