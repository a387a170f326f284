/*
 * Root entity of a UILayoutDescription document, pairing the application area with the navigation
 * area; either child is null when its element is absent.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Act20cParameterUI.DtmIntegration.XmlEntities
{
    [XmlRoot(ElementName = "UILayoutDescription")]
    [ComVisible(false)]
    public class UiLayoutDescriptionInfo
    {
        [XmlElement]
        public ApplicationAreaInfo ApplicationArea { get; set; }

        [XmlElement]
        public NavigationAreaInfo NavigationArea { get; set; }
    }
}
