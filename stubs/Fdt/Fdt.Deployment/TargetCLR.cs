// Stand-in for the FDT 2 standard's Fdt.Deployment.TargetCLR: the CLR version a component is built for.
using System.Runtime.Serialization;

namespace Fdt.Deployment
{
    [DataContract]
    public enum TargetCLR
    {
        [EnumMember] CLR20,
        [EnumMember] CLR40
    }
}
