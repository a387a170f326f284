/*
 * Gathers the Choice child elements, which sit directly under this element, into the Choices
 * array.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace ACT20MParameterInput.DtmIntegration.XmlEntities
{
    [ComVisible(false)]
    public class ChoiceCollectionInfo
    {
        [XmlElement(ElementName = "Choice", Type = typeof(ChoiceInfo))]
        public ChoiceInfo[] Choices { get; set; }

    }
}
