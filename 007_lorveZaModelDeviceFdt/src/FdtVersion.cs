/*
 * Marks which FDT generation an extension describes; Unknown is the zero default.
 */
using System.Runtime.Serialization;

namespace lorveZa.Model.Device.Fdt
{
    [DataContract]
    public enum FdtVersion
    {
        [EnumMember]
        Unknown,
        [EnumMember]
        Fdt12x,
        [EnumMember]
        Fdt200,
    }
}
