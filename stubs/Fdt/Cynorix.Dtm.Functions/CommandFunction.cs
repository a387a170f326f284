// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Functions
{

    /// <summary>A function that runs a command without a user interface.</summary>
    [DataContract]
    public class CommandFunction : ExecutableFunction
    {
    }
}
