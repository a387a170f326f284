/*
 * Layout entity for the PR3114 input view, adding one optional XML string attribute to
 * GenericViewInfo.
 */
using System.Xml.Serialization;
using ACT20MParameterInput.DtmIntegration.XmlEntities;

namespace ACT20MParameterInput.PR3114ParameterInput
{
    public class PR3114ParamterInputXmlEntity : GenericViewInfo
    {
        [XmlAttribute(AttributeName = "someAttribute")]
        public string SomeAttribute { get; set; }


    }
}
