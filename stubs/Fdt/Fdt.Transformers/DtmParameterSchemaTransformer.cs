// Stand-in for Fdt.Transformers.DtmParameterSchemaTransformer, the Fdt.Transformers framework's base of a DTM-parameter-schema transformer: it writes and reads the FDT 1.2 DTMParameterSchema document, the protocol part coming from the derived class (only what the parts call).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Cynorix.Dtm;
using Cynorix.Dtm.Channels;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;

namespace Fdt.Transformers
{
    public abstract class DtmParameterSchemaTransformer : SchemaTransformer
    {
        protected static readonly XNamespace NsParameters = Fdt121Schema.NsDtmParameter;

        public abstract string ChangeAddress(string oldParameterDocument, AddressInfo newAddress, List<Guid> activeProtocolId);

        public abstract string ChangeNetworkDataInfo(string oldParameterDocument, NetworkDataInfo newAddress, List<Guid> activeProtocolId);

        public abstract string SetActiveProtocol(string oldParameterDocument, List<Guid> activeProtocolId);

        /// <summary>Writes the fdt:VersionInformation element of a device type.</summary>
        public static XElement CreateVersionInformationElement(DeviceTypeInfo deviceTypeInfo)
        {
            CheckForNull(deviceTypeInfo);
            return new XElement(
                Fdt121Schema.NsFdt + "VersionInformation",
                new XAttribute("name", deviceTypeInfo.Name ?? string.Empty),
                new XAttribute("version", deviceTypeInfo.Version ?? string.Empty));
        }

        /// <summary>Writes a DTM parameter document: version information and the protocol's device information.</summary>
        public string CreateParameterXml(DeviceTypeInfo deviceTypeInfo, AddressInfo addressInfo, ProcessDataInfo processDataInfo, CommunicationChannelInfo channelInfo, NetworkDataInfo networkDataInfo, string systemGuiLabel, List<Guid> activeProtocolId)
        {
            var root = new XElement(
                NsParameters + "FDT",
                new XAttribute(XNamespace.Xmlns + "fdt", Fdt121Schema.NsFdt.NamespaceName),
                CreateVersionInformationElement(deviceTypeInfo),
                CreateDeviceInformationXml(addressInfo, processDataInfo, channelInfo, networkDataInfo, systemGuiLabel, activeProtocolId));
            return root.ToString();
        }

        /// <summary>Reads the protocol's address, network data and active protocols from a DTM parameter document.</summary>
        public void ReadParameterXml(string parameterDocument, ref AddressInfo addressInfo, ref NetworkDataInfo networkDataInfo, out List<Guid> activeProtocolId)
        {
            ReadProtocolSpecificInformationFromXml(GetRootFromXml(parameterDocument), ref addressInfo, ref networkDataInfo, out activeProtocolId);
        }

        protected abstract XElement CreateDeviceInformationXml(AddressInfo addressInfo, ProcessDataInfo processDataInfo, CommunicationChannelInfo channelInfo, NetworkDataInfo networkDataInfo, string systemGuiLabel, List<Guid> activeProtocolId);

        protected abstract void ReadProtocolSpecificInformationFromXml(XElement root, ref AddressInfo addressInfo, ref NetworkDataInfo networkDataInfo, out List<Guid> activeProtocolId);

        /// <summary>Parses a DTM parameter document; throws when it is empty, not XML or of another schema.</summary>
        protected static XElement GetRootFromXml(string parameterDocument)
        {
            if (string.IsNullOrEmpty(parameterDocument))
            {
                throw new FdtXmlTransformationException("XML does not comply with DTMParameterSchema definition.");
            }

            XElement root;
            try
            {
                root = XDocument.Parse(parameterDocument).Root;
            }
            catch (Exception ex)
            {
                throw new FdtXmlTransformationException("XML does not comply with DTMParameterSchema definition.", ex);
            }

            if (root.Name.Namespace != NsParameters)
            {
                throw new FdtXmlTransformationException(string.Format("Invalid document name space '{0}'.", root.Name.NamespaceName));
            }

            return root;
        }
    }
}
