// Stand-in for the FDT 2 standard's FdtList<T>: the list type of its interfaces.
using System.Collections.Generic;

namespace Fdt
{
    public class FdtList<T> : List<T>
    {
        public FdtList()
        {
        }

        public FdtList(IEnumerable<T> collection)
            : base(collection)
        {
        }

        public FdtList(params T[] items)
            : base(items)
        {
        }

        /// <summary>
        /// A new list holding the same items.
        /// </summary>
        public FdtList<T> Clone()
        {
            return new FdtList<T>(this);
        }
    }
}
