/*
 * Describes a packaged archive: hash, file lists, setup executable, notes and size. Both file
 * lists are excluded from entity mapping and persisted through paired JSON string properties that
 * convert on every access.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace lorveZa.Model.Device
{
    [DataContract]
    public class ArchiveInfo
    {
        public ArchiveInfo()
        {
            ManifestRevision = 0;
        }
        public int ManifestRevision { get; set; }
        public Guid Id { get; set; }
        [DataMember]
        public byte[] Hash { get; set; }
        [DataMember]
        [NotMapped]
        public virtual List<string> Files { get; set; }
        public string FilesJson
        {
          // Serializes on each read, so a null list becomes the text null, which the setter turns
          // back into a null list.
          get { return JsonConvert.SerializeObject(Files); }
          set { Files = JsonConvert.DeserializeObject<List<string>>(value); }
        }
        [DataMember]
        [NotMapped]
        public virtual List<string> AdditionalFiles { get; set; }
        [DataMember]
        public string SetupExecutable { get; set; }
        public string AdditionalFilesJson
        {
          get { return JsonConvert.SerializeObject(AdditionalFiles); }
          set { AdditionalFiles = JsonConvert.DeserializeObject<List<string>>(value); }
        }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public long FileSize { get; set; }
    }
}
