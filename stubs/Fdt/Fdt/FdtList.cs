// Stands in for the FDT 2 standard's Fdt.FdtList<T>: the list type FDT data contracts use for
// their collections.
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Fdt
{
    [CollectionDataContract]
    public class FdtList<T> : List<T>
    {
    }
}
