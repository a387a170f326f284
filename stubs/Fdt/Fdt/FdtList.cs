// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Collections.Generic;

namespace Fdt
{
    /// <summary>The FDT list type: an ordinary list that can be built from items or a sequence.</summary>
    public class FdtList<T> : List<T>
    {
        public FdtList() { }
        public FdtList(IEnumerable<T> items) : base(items) { }
        public FdtList(params T[] items) : base(items) { }
    }
}
