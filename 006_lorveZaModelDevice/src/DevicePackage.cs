/*
 * Groups device types with their archive and integration technology; the technology is linked
 * through TechnologyId as its foreign key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace lorveZa.Model.Device
{
    [DataContract]
    [KnownType(typeof(DeviceType))]
    [KnownType(typeof(ArchiveInfo))]
    public class DevicePackage
    {
        public int ManifestRevision { get { return GetManifestRevision(); } }

        /// <summary>
        /// Subclasses override this to change ManifestRevision, a read-only value that is not
        /// serialized as a data member.
        /// </summary>
        protected virtual int GetManifestRevision() { return 0; }

        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public virtual List<DeviceType> DeviceTypes { get; set; }

        [DataMember]
        public virtual ArchiveInfo ArchiveInfo { get; set; }

        [DataMember]
        public virtual IntegrationTechnology Technology { get; set; }

        [ForeignKey("Technology")]
        public int TechnologyId { get; set; }
    }
}
