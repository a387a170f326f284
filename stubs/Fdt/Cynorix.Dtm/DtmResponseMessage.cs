// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm
{
    /// <summary>Base of the answers the DTM business logic gives to request messages.</summary>
    [DataContract]
    public abstract class DtmResponseMessage
    {
    }
}
