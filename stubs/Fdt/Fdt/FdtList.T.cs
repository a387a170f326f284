// Stand-in for the FDT 2 standard's FdtList<T>: the list type of its interfaces.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Fdt
{
    public class FdtList<T> : List<T>
    {
        private static readonly MethodInfo MemberwiseCloneMethod = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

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
        /// A new list with member-wise copies of the items (strings and values as they are), so
        /// changing a copied item leaves the item of this list as it was.
        /// </summary>
        public FdtList<T> Clone()
        {
            return new FdtList<T>(this.Select(CloneItem));
        }

        private static T CloneItem(T item)
        {
            if (item == null || item is string || typeof(T).IsValueType)
            {
                return item;
            }
            return (T)MemberwiseCloneMethod.Invoke(item, null);
        }
    }
}
