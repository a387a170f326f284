// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm
{
    /// <summary>Base of the messages a DTM user interface sends to its DTM business logic.</summary>
    [DataContract]
    public abstract class DtmRequestMessage
    {
    }
}
