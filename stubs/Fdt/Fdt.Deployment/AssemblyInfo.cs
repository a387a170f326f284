// Stand-in for the FDT 2 standard's Fdt.Deployment.AssemblyInfo: names a component assembly (file name,
// optional path relative to the DTM root or absolute file URI, platform).
using System;
using System.Runtime.Serialization;

namespace Fdt.Deployment
{
    [DataContract]
    public class AssemblyInfo : FdtDatatype<AssemblyInfo>
    {
        public AssemblyInfo()
        {
        }

        public AssemblyInfo(string name)
        {
            Name = name;
        }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        [DataMember]
        public Uri Path { get; set; }

        [DataMember]
        public TargetPlatform SupportedTargetPlatform { get; set; }
    }
}
