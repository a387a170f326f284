// Stand-in for the FDT 2 standard's FdtList<T>: a serializable list of standard data types.
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Fdt
{
    [CollectionDataContract]
    public class FdtList<T> : List<T>
    {
        public FdtList()
        {
        }

        public FdtList(IEnumerable<T> items) : base(items)
        {
        }

        public FdtList(params T[] items) : base(items)
        {
        }
    }
}
