// Stand-in for the FDT 2 standard's Cynorix.Dtm.RegularExpression: a pattern a device identity value must match.
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace Cynorix.Dtm
{
    [DataContract]
    public class RegularExpression
    {
        public RegularExpression(string pattern)
        {
            Pattern = pattern;
        }

        [DataMember]
        public string Pattern { get; set; }

        public bool IsMatch(string value)
        {
            return value != null && System.Text.RegularExpressions.Regex.IsMatch(value, "^(?:" + Pattern + ")$");
        }
    }
}
