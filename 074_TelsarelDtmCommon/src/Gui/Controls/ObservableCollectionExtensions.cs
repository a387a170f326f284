using System;
using System.Collections.ObjectModel;

namespace Telsarel.Dtm.Common.Gui.Controls
{
    /// <summary>
    /// List searches for the observable collections the charts keep their samples in.
    /// </summary>
    public static class ObservableCollectionExtensions
    {
        /// <summary>
        /// The index of the first item that matches, or -1 when none does.
        /// </summary>
        public static int FindIndex<T>(this ObservableCollection<T> collection, Predicate<T> match)
        {
            for (var i = 0; i < collection.Count; i++)
            {
                if (match(collection[i]))
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
