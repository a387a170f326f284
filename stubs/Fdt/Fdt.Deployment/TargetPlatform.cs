// Stand-in for the FDT 2 standard's Fdt.Deployment.TargetPlatform: the processor platform a component runs on.
using System.Runtime.Serialization;

namespace Fdt.Deployment
{
    [DataContract]
    public enum TargetPlatform
    {
        [EnumMember] AnyCPU,
        [EnumMember] x86,
        [EnumMember] x64
    }
}
