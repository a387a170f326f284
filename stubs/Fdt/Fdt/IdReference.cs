// Stand-in for the FDT 2 standard's Fdt.IdReference data type.
using System.Runtime.Serialization;

namespace Fdt
{
    [DataContract]
    public class IdReference : FdtDatatype<IdReference>
    {
    }
}
