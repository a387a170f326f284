/*
 * Turns sequences into one separator-joined string through string.Join.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telsarel.Dtm.Common
{
    /// <summary>
    /// Joins sequences into one text.
    /// </summary>
    public static class EnumerableExtensions
    {
        public static string JoinStrings(this IEnumerable<string> texts, string separator)
        {
            // Null elements become empty text; a null sequence throws ArgumentNullException.
            return string.Join(separator, texts);
        }

        public static string JoinStrings<T>(this IEnumerable<T> items, string separator, Func<T, string> converter)
        {
            // The converter runs once per item, in sequence order, while joining.
            return string.Join(separator, items.Select(converter));
        }
    }
}
