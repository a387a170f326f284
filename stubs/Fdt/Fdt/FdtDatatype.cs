// Stands in for the FDT 2 standard's Fdt.FdtDatatype<T>: the base of the standard's data-contract
// data types (T is the deriving type).
using System.Runtime.Serialization;

namespace Fdt
{
    [DataContract]
    public abstract class FdtDatatype<T> where T : FdtDatatype<T>
    {
    }
}
