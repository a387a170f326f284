// Stand-in for the FDT 2 standard's Fdt.InvokeId data type.
using System.Runtime.Serialization;

namespace Fdt
{
    [DataContract]
    public class InvokeId : FdtDatatype<InvokeId>
    {
    }
}
