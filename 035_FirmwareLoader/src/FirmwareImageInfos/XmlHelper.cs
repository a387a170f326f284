/*
 * Parses XML text into an XmlDocument and reads nodes and attributes from it, mainly to turn the
 * FirmwareImage entries of a FirmwareLoader document into a dictionary of FwImageInfos keyed by
 * image name. Each read method reparses the whole string through CreateXmlDocument, so no document
 * is kept between calls. Parse errors reach callers as a plain Exception.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Firmware_Loader.FirmwareImageInfos
{
    internal class XmlHelper
    {
        internal XmlDocument CreateXmlDocument(string xml)
        {
            var xdoc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities that the text
            // refers to.
            xdoc.XmlResolver = null;
            try
            {
                xdoc.LoadXml(xml);
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
                // Callers get a plain Exception that holds only the parser message, not the
                // original XmlException.
                throw new Exception(ex.Message);
            }
            return xdoc;
        }

        internal string ReadAttribute(string xml, string xPath, string attribute)
        {
            XmlDocument doc = CreateXmlDocument(xml);
            XmlNode node = doc.SelectSingleNode(xPath);
            if (node != null && node.Attributes != null)
                return node.Attributes[attribute].InnerText;

            // Returned when the XPath matches no node.
            return string.Empty;
        }

        internal XmlNodeList ReadNodes(string xml, string xpath)
        {
            XmlDocument doc = CreateXmlDocument(xml);
            return doc.SelectNodes(xpath);
        }

        internal Dictionary<string, FwImageInfos> CreateFwImageList(string xml)
        {
            XmlNodeList nodelist = ReadNodes(xml, @"/FirmwareLoader/FirmwareImages/FirmwareImage");
            Dictionary<string, FwImageInfos> fwImageList = new Dictionary<string, FwImageInfos>();
            FwImageInfos fwImageInfo;
            foreach (XmlNode node in nodelist)
            {
                fwImageInfo = CreateImageObject(node);
                // Only entries whose useforupdate text parses as true are kept. Convert.ToBoolean
                // accepts True or False in any letter case and throws on any other text. Add
                // throws if two kept images share a name.
                if( Convert.ToBoolean(fwImageInfo.UseForUpdate)) { fwImageList.Add(fwImageInfo.Name, fwImageInfo); }
            }
            return fwImageList;
        }

        private FwImageInfos CreateImageObject(XmlNode data)
        {
            var fwImageInfo = new FwImageInfos();
            if (data.Attributes != null)
            {
                // Each attribute is read by exact name from the FirmwareImage element.
                fwImageInfo.Description = data.Attributes["description"].InnerText;
                fwImageInfo.Name = data.Attributes["name"].InnerText;
                fwImageInfo.Target = data.Attributes["target"].InnerText;
                fwImageInfo.Version = data.Attributes["version"].InnerText;
                fwImageInfo.FileSize = data.Attributes["filesize"].InnerText;
                fwImageInfo.FileType = data.Attributes["filetype"].InnerText;
                fwImageInfo.UseForUpdate = data.Attributes["useforupdate"].InnerText;
            }
            return fwImageInfo;

        }
    }
}
