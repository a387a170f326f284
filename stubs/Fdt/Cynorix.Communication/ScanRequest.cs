// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Communication
{

    /// <summary>Asks a communication DTM to scan its bus for devices.</summary>
    [DataContract]
    public class ScanRequest
    {
    }
}
