// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm
{
    /// <summary>Base of the messages the DTM business logic sends to its user interfaces unasked.</summary>
    [DataContract]
    public abstract class DtmEventMessage
    {
    }
}
