/*
 * Layout entry that ApplicationAreaInfo reads from PR3114SupplyInfo elements; it adds a
 * someAttribute string to GenericViewInfo.
 */
namespace ACT20MParameterInput.PR3114SupplyInfo
{
    using System.Xml.Serialization;
    using ACT20MParameterInput.DtmIntegration.XmlEntities;

    public class PR3114SupplyInfoXmlEntity : GenericViewInfo
    {
        [XmlAttribute(AttributeName = "someAttribute")]
        public string SomeAttribute { get; set; }
    }
}
