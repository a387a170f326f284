// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Communication
{
    /// <summary>One reason of an abort: the cause and who reported it.</summary>
    [DataContract]
    public class AbortDetails
    {
        public AbortDetails(string cause, string source)
        {
            Cause = cause;
            Source = source;
        }

        [DataMember]
        public string Cause { get; set; }

        [DataMember]
        public string Source { get; set; }
    }
}
