// Stand-in for Cynorix.Communication.AbortDetails, one detail of an FDT 2 abort message (only what the parts call).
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
    }
}
