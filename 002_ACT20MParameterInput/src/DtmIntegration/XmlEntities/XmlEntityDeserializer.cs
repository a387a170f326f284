namespace ACT20MParameterInput.DtmIntegration.XmlEntities
{
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Provides deserialization of UI-interface-description and layout-info files.
    /// </summary>
    public class XmlEntityDeserializer
    {
        private static XmlSerializer dtmInfoSerializer;

        private static XmlSerializer uiLayoutDescriptionSerializer;

        private static XmlSerializer viewDataSerializer;
        /// <summary>
        /// Reads in the device status information.
        /// </summary>
        /// <param name="xml">The string representation of the device status info-file.</param>
        /// <returns>
        /// The deserialized object.
        /// </returns>
        public DtmInfo ReadDtmStatusInfo(string xml)
        {
            // Each serializer is created on first use and then reused by every instance, since
            // building an XmlSerializer for a type is costly.
            if (dtmInfoSerializer == null)
            {
                dtmInfoSerializer = new XmlSerializer(typeof(DtmInfo));
            }

            using (StringReader stringReader = new StringReader(xml))
            {
                using (XmlTextReader xmlReader = new XmlTextReader(stringReader))
                {
                    // A document with a DOCTYPE makes the read throw instead of being processed,
                    // and with no resolver no external resource is fetched.
                    xmlReader.DtdProcessing = DtdProcessing.Prohibit;
                    xmlReader.XmlResolver = null;
                    // Malformed XML or an unexpected root element makes Deserialize throw
                    // InvalidOperationException; the as cast gives null, not an exception, on a
                    // type mismatch.
                    return dtmInfoSerializer.Deserialize(xmlReader) as DtmInfo;
                }
            }
        }

        /// <summary>
        /// Reads in the LayoutDescriptions file.
        /// </summary>
        /// <param name="xml">The string representation of the layout-description file.</param>
        /// <returns>
        /// The deserialized object.
        /// </returns>
        public UiLayoutDescriptionInfo ReadUiLayoutDescriptionInfo(string xml)
        {
            if (uiLayoutDescriptionSerializer == null)
            {
                uiLayoutDescriptionSerializer = new XmlSerializer(typeof(UiLayoutDescriptionInfo));
            }

            using (StringReader stringReader = new StringReader(xml))
            {
                using (XmlTextReader xmlReader = new XmlTextReader(stringReader))
                {
                    // Same reader settings as ReadDtmStatusInfo; keep all three readers in step.
                    xmlReader.DtdProcessing = DtdProcessing.Prohibit;
                    xmlReader.XmlResolver = null;
                    return uiLayoutDescriptionSerializer.Deserialize(xmlReader) as UiLayoutDescriptionInfo;
                }
            }
        }

        /// <summary>
        /// Reads in the view data information.
        /// </summary>
        /// <param name="xml">The string representation of the view data file.</param>
        /// <returns>
        /// The deserialized object.
        /// </returns>
        public ViewDataInfo ReadViewDataInfo(string xml)
        {
            if (viewDataSerializer == null)
            {
                viewDataSerializer = new XmlSerializer(typeof(ViewDataInfo));
            }

            using (StringReader stringReader = new StringReader(xml))
            {
                using (XmlTextReader xmlReader = new XmlTextReader(stringReader))
                {
                    xmlReader.DtdProcessing = DtdProcessing.Prohibit;
                    xmlReader.XmlResolver = null;
                    return viewDataSerializer.Deserialize(xmlReader) as ViewDataInfo;
                }
            }
        }
    }
}
