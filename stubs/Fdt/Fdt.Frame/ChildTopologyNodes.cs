// Stand-in for the FDT 2 standard's Fdt.Frame.ChildTopologyNodes data type.
using System.Runtime.Serialization;
using Fdt;

namespace Fdt.Frame
{
    [DataContract]
    public class ChildTopologyNodes : FdtDatatype<ChildTopologyNodes>
    {
    }
}
