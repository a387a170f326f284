using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Telsarel.Core.DataAccess.DataModel
{
    /// <summary>
    ///     Describes a dynamic created DTM configuration.
    /// </summary>
    [Serializable]
    [XmlRoot("TypeConfiguration")]
    public class CoreTypeConfiguration
    {
        /// <summary>
        ///     Gets or sets the identifier.
        /// </summary>
        [XmlAttribute("Id")]
        public Guid Id { get; set; }

        /// <summary>
        ///     Gets or sets the name.
        /// </summary>
        [XmlAttribute("Name")]
        public string Name { get; set; }

        /// <summary>
        ///     Gets or sets the vendor.
        /// </summary>
        [XmlAttribute("Vendor")]
        public string Vendor { get; set; }

        /// <summary>
        ///     Gets or sets the version.
        /// </summary>
        [XmlAttribute("Version")]
        public string Version { get; set; }

        /// <summary>
        ///     Gets or sets the type of the device.
        /// </summary>
        [XmlAttribute("DeviceTypeCategory")]
        public string DeviceTypeCategory { get; set; }

        /// <summary>
        ///     Gets or sets the device classification.
        /// </summary>
        [XmlAttribute("DeviceClassification")]
        public string DeviceClassification { get; set; }

        /// <summary>
        ///     Gets or sets the dataset format identifier.
        /// </summary>
        [XmlAttribute("DatasetFormatId")]
        public Guid DatasetFormatId { get; set; }

        /// <summary>
        ///     Gets or sets the communication capability.
        /// </summary>
        [XmlAttribute("CommunicationCapability")]
        public string CommunicationCapability { get; set; }

        /// <summary>
        ///     Gets or sets the core device ident infos.
        /// </summary>
        [XmlArray("DeviceIdentInfos")]
        [XmlArrayItem("DeviceIdentInfo")]
        public List<CoreDeviceIdentInfo> CoreDeviceIdentInfos { get; set; }
    }
}
