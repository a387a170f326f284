// Stand-in for the FDT 2 standard's Cynorix.Dtm.RegularExpression: a pattern an identification value must match.
using System.Runtime.Serialization;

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
    }
}
