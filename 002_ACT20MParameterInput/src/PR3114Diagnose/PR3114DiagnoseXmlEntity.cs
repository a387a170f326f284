/*
 * Extends the generic view description for the diagnose view with one free-text attribute.
 */
using ACT20MParameterInput.DtmIntegration.XmlEntities;
using System.Xml.Serialization;

namespace ACT20MParameterInput.PR3114Diagnose
{
    public class PR3114DiagnoseXmlEntity : GenericViewInfo
    {
        [XmlAttribute(AttributeName = "someAttribute")]
        public string SomeAttribute { get; set; }
    }
}
