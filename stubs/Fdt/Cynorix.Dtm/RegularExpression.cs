// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm
{
    /// <summary>A pattern an identification value is matched against.</summary>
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
