// Stand-in for Cynorix.Dtm.SemanticInfo, the FDT 2 semantic id of a value within an application domain (only what the parts call).
using System.Runtime.Serialization;

namespace Cynorix.Dtm
{
    [DataContract]
    public class SemanticInfo
    {
        public SemanticInfo(string applicationDomain, string semanticId)
        {
            ApplicationDomain = applicationDomain;
            SemanticId = semanticId;
        }

        [DataMember]
        public string ApplicationDomain { get; private set; }

        [DataMember]
        public string SemanticId { get; private set; }
    }
}
