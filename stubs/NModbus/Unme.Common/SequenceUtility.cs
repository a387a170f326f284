// Stand-in for Unme.Common.Unme.Common.SequenceUtility (shipped with NModbus): sequence helpers (only what the parts call).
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
    }
}
