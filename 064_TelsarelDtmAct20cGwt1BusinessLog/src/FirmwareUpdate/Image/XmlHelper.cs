using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.FirmwareUpdate.Image
{
    /// <summary>
    /// Some XML reading functions.
    /// </summary>
    internal class XmlHelper
    {
        /// <summary>
        /// Creates the fw image list.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <returns>Dictionary containing all firmware images information</returns>
        internal Dictionary<string, FwImageInfos> CreateFwImageList(string xml)
        {
            // Convert.ToBoolean accepts only "True" or "False", ignoring case; other values throw,
            // and an empty attribute counts as false.
            return ReadNodes(xml, "/FirmwareLoader/FirmwareImages/FirmwareImage").Cast<XmlNode>().
                Select(CreateImageObject).Where(fii => Convert.ToBoolean(fii.UseForUpdate)).
                ToDictionary(fii => fii.Name);
        }

        /// <summary>
        /// Creates the XML document.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <returns>XML document</returns>
        internal static XmlDocument CreateXmlDocument(string xml)
        {
            var xmldoc = new XmlDocument();
            // External entities and DTDs are not resolved when the XML loads.
            xmldoc.XmlResolver = null;

            try
            {
                xmldoc.LoadXml(xml);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw new Exception(e.Message);
            }

            return xmldoc;
        }

        /// <summary>
        /// Reads the attribute.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <param name="xpath">The XPATH.</param>
        /// <param name="attribute">The attribute.</param>
        /// <returns>String containing the value of a specific attribute of this xml</returns>
        internal string ReadAttribute(string xml, string xpath, string attribute)
        {
            var xmldoc = CreateXmlDocument(xml);
            var xmlNode = xmldoc.SelectSingleNode(xpath);

            if (xmlNode != null && xmlNode.Attributes != null)
            {
                // A missing attribute makes the indexer return null and this line throw.
                return xmlNode.Attributes[attribute].InnerText;
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads the nodes.
        /// </summary>
        /// <param name="xml">The extensible markup language.</param>
        /// <param name="xpath">The xpath.</param>
        /// <returns>Returns a list of xml nodes which are filtered with a xpath string.</returns>
        internal XmlNodeList ReadNodes(string xml, string xpath)
        {
            var xmldoc = CreateXmlDocument(xml);
            return xmldoc.SelectNodes(xpath);
        }

        /// <summary>
        /// Creates the image object.
        /// </summary>
        /// <param name="data">Xml node data</param>
        /// <returns>FwImageInfos with filled properties</returns>
        private FwImageInfos CreateImageObject(XmlNode data)
        {
            var imageInfos = new FwImageInfos();

            if (data.Attributes != null)
            {
                // Every attribute is required here; a missing one throws a NullReferenceException.
                imageInfos.Description = data.Attributes["description"].InnerText;
                imageInfos.Name = data.Attributes["name"].InnerText;
                imageInfos.Target = data.Attributes["target"].InnerText;
                imageInfos.Version = data.Attributes["version"].InnerText;
                imageInfos.FileSize = data.Attributes["filesize"].InnerText;
                imageInfos.FileType = data.Attributes["filetype"].InnerText;
                imageInfos.UseForUpdate = data.Attributes["useforupdate"].InnerText;
            }

            return imageInfos;
        }
    }
}
