// Stand-in for the FDT 2 standard's Fdt.BusCategory data type.
using System.Runtime.Serialization;

namespace Fdt
{
    [DataContract]
    public class BusCategory : FdtDatatype<BusCategory>
    {
    }
}
