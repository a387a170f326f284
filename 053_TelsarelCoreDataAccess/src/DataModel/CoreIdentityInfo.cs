using System;
using System.Xml.Serialization;

namespace Telsarel.Core.DataAccess.DataModel
{
    /// <summary>
    ///     Describes additional DTM attributes like vendor / version / name and identity.
    /// </summary>
    [Serializable]
    [XmlRoot("IdentityInfo")]
    public class CoreIdentityInfo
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
    }
}
