// Stands in for the FDT 2 standard's Cynorix.Communication.AbortDetails: one detail of why a
// connection was aborted, listed in an AbortMessage.
using System.Runtime.Serialization;

namespace Cynorix.Communication
{
    [DataContract]
    public class AbortDetails
    {
    }
}
