// Stands in for the FDT 2 standard's Cynorix.Communication.AbortDetails: one detail of why a
// connection was aborted, listed in an AbortMessage.
using System.Runtime.Serialization;

namespace Cynorix.Communication
{
    [DataContract]
    public class AbortDetails
    {
        public AbortDetails()
        {
        }

        public AbortDetails(string description, string source)
        {
            Description = description;
            Source = source;
        }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Source { get; set; }
        [DataMember]
        public string Cause { get; set; }
    }
}
