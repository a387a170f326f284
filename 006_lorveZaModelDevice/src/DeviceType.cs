/*
 * Describes one device type with icon, vendor, version, category, protocols and a
 * technology-specific extension, and belongs to one DevicePackage through DevicePackageId. Its
 * protocol names are also offered as a single unmapped display string, built on each read.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;

namespace lorveZa.Model.Device
{
    [DataContract]
    public class DeviceType
    {
        [DataMember]
        public TechnologySpecificExtension TechnologySpecificExtension { get; set; }
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public Guid Id { get; set; }

        [DataMember]
        public string Icon { get; set; }
        [DataMember]
        public IconType IconType { get; set; }
        [DataMember]
        public string Vendor { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Version { get; set; }
        [DataMember]
        public DeviceCategory Category { get; set; }
        [DataMember]
        public virtual string ExtendedInfo { get; set; }
        public Guid DevicePackageId { get; set; }
        public virtual DevicePackage DevicePackage { get; set; }
        [DataMember]
        public virtual List<Protocol> Protocols { get; set; }
        [NotMapped]
        public string ProtocolsString { get { return ProtocolsToString(); } }

        /// <summary>
        /// Joins protocol names with a comma and a space, so protocols A and B give "A, B"; a null
        /// list and an empty list both give an empty string.
        /// </summary>
        private string ProtocolsToString()
        {
          if (Protocols == null) return string.Empty;
          var sb = new StringBuilder();
          var first = true;
          foreach (var it in Protocols)
          {
            // The flag keeps the separator off the first name only.
            if (!first)
              sb.Append(", ");
            else
              first = false;
            sb.Append(it.Name);
          }
          return sb.ToString();
        }
    }
}
