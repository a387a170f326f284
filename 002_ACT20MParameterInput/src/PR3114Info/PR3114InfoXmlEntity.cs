/*
 * Serializable entity that adds one string, read from and written to the XML attribute
 * someAttribute, to what GenericViewInfo already carries.
 */
namespace ACT20MParameterInput.PR3114Info
{
    #region Using Directives

    using System.Xml.Serialization;

    using ACT20MParameterInput.DtmIntegration.XmlEntities;

    #endregion

    public class PR3114InfoXmlEntity : GenericViewInfo
    {
        #region Properties

        [XmlAttribute(AttributeName = "someAttribute")]
        public string SomeAttribute { get; set; }

        #endregion
    }
}
