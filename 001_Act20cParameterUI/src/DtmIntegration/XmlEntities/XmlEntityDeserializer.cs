/*
 * Parses XML strings from the DTM into the entity types for device status, UI layout description,
 * view data and control data. Each read method builds its XmlSerializer on first use and keeps it
 * in a static field, so later calls on any instance reuse it. It then deserializes through an
 * XmlTextReader over the string, and disposes both readers on return.
 */
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;

namespace Act20cParameterUI.DtmIntegration.XmlEntities
{
    [ComVisible(false)]
    public class XmlEntityDeserializer
    {
        public DtmInfo ReadDtmStatusInfo(string xml)
        {
            if (DtmInfoSerializer == null)
            {
                DtmInfoSerializer = new XmlSerializer(typeof(DtmInfo));
            }
            using (var stringReader = new StringReader(xml))
            {
                using (var xmlTextReader = new XmlTextReader(stringReader))
                {
                    // Clearing the resolver stops the reader from loading external resources, such
                    // as DTDs or external entities, that the XML refers to.
                    xmlTextReader.XmlResolver = null;
                    // Deserialize throws InvalidOperationException for malformed XML or an
                    // unexpected root element; the as cast yields null instead of throwing if the
                    // result is of another type.
                    return DtmInfoSerializer.Deserialize(xmlTextReader) as DtmInfo;
                }
            }
        }

        public UiLayoutDescriptionInfo ReadUiLayoutDescriptionInfo(string xml)
        {
            if (UiLayoutDescriptionSerializer == null)
            {
                UiLayoutDescriptionSerializer = new XmlSerializer(typeof(UiLayoutDescriptionInfo));
            }
            using (var stringReader = new StringReader(xml))
            {
                using (var xmlTextReader = new XmlTextReader(stringReader))
                {
                    xmlTextReader.XmlResolver = null;
                    return UiLayoutDescriptionSerializer.Deserialize(xmlTextReader) as UiLayoutDescriptionInfo;
                }
            }
        }

        public ViewDataInfo ReadViewDataInfo(string xml)
        {
            if (ViewDataSerializer == null)
            {
                ViewDataSerializer = new XmlSerializer(typeof(ViewDataInfo));
            }
            using (var stringReader = new StringReader(xml))
            {
                using (var xmlTextReader = new XmlTextReader(stringReader))
                {
                    xmlTextReader.XmlResolver = null;
                    return ViewDataSerializer.Deserialize(xmlTextReader) as ViewDataInfo;
                }
            }
        }

        public ControlDataInfo ReadControlDataInfo(string xml)
        {
            if (ControlDataSerializer == null)
            {
                ControlDataSerializer = new XmlSerializer(typeof(ControlDataInfo));
            }
            using (var stringReader = new StringReader(xml))
            {
                using (var xmlTextReader = new XmlTextReader(stringReader))
                {
                    xmlTextReader.XmlResolver = null;
                    return ControlDataSerializer.Deserialize(xmlTextReader) as ControlDataInfo;
                }
            }
        }

        /// <summary>
        /// Building an XmlSerializer is relatively expensive, so each of the four is created once
        /// and kept for the life of the process.
        /// </summary>
        private static XmlSerializer DtmInfoSerializer;
        private static XmlSerializer UiLayoutDescriptionSerializer;
        private static XmlSerializer ViewDataSerializer;
        private static XmlSerializer ControlDataSerializer;
    }
}
