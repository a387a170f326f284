/*
 * Describes a device type for XML serialization as a TypeConfiguration element, with its identity,
 * vendor, version and classification written as attributes and its device identification entries
 * nested as elements.
 */
namespace Telsarel.Core.DataAccess.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [Serializable]
    [XmlRoot("TypeConfiguration")]
    public class CoreTypeConfiguration
    {
        /// <summary>
        /// Guid attributes such as this one must hold a parsable GUID string, or deserialization
        /// fails.
        /// </summary>
        [XmlAttribute("Id")]
        public Guid Id { get; set; }

        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlAttribute("Vendor")]
        public string Vendor { get; set; }

        [XmlAttribute("Version")]
        public string Version { get; set; }

        [XmlAttribute("DeviceTypeCategory")]
        public string DeviceTypeCategory { get; set; }

        [XmlAttribute("DeviceClassification")]
        public string DeviceClassification { get; set; }

        [XmlAttribute("DatasetFormatId")]
        public Guid DatasetFormatId { get; set; }

        [XmlAttribute("CommunicationCapability")]
        public string CommunicationCapability { get; set; }

        /// <summary>
        /// Written as DeviceIdentInfos wrapping DeviceIdentInfo elements; no constructor sets this
        /// list, so a new instance holds null.
        /// </summary>
        [XmlArray("DeviceIdentInfos")]
        [XmlArrayItem("DeviceIdentInfo")]
        public List<CoreDeviceIdentInfo> CoreDeviceIdentInfos { get; set; }
    }
}
