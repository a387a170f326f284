// Stand-in for the FDT 2 standard's Fdt.Frame.SiblingFilter data type.
using System.Runtime.Serialization;
using Fdt;

namespace Fdt.Frame
{
    [DataContract]
    public class SiblingFilter : FdtDatatype<SiblingFilter>
    {
    }
}
