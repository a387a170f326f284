// Stand-in for Unme.Common.SequenceUtility (shipped with NModbus): sequence helpers (only what the parts call).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Unme.Common
{
    public static class SequenceUtility
    {
        public static string Join<T>(this IEnumerable<T> sequence, string separator)
        {
            return string.Join(separator, sequence.Select(item => item.ToString()));
        }
    
        public static void ForEach<T>(this IEnumerable<T> sequence, Action<T> action)
        {
            foreach (var item in sequence)
                action(item);
        }
    }
}
