// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Communication
{

    /// <summary>Why a transaction failed.</summary>
    [DataContract]
    public class CommunicationError
    {
        [DataMember]
        public string ErrorDescriptor { get; set; }

        public override string ToString() => ErrorDescriptor;
    }
}
