// Stand-in for Fdt.FdtList<T>, the FDT 2 standard's list type (only what the parts call).
using System.Collections.Generic;

namespace Fdt
{
    public class FdtList<T> : List<T>
    {
        public FdtList()
        {
        }

        public FdtList(IEnumerable<T> items)
            : base(items)
        {
        }

        public FdtList(params T[] items)
            : base(items)
        {
        }
    }
}
