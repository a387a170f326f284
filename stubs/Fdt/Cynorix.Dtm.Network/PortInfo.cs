// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network
{

    /// <summary>The ports of a DTM.</summary>
    [DataContract]
    public class PortInfo
    {
    }
}
