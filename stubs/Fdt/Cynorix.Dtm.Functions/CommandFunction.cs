// Stand-in for Cynorix.Dtm.Functions.CommandFunction, an FDT 2 function item the frame runs as a command (only what the parts call).
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Functions
{
    /// <summary>A function that runs a command without a user interface.</summary>
    [DataContract]
    public class CommandFunction : ExecutableFunction
    {
        public CommandFunction()
        {
        }

        public CommandFunction(int functionId, string label, bool enabled, bool hidden)
            : base(functionId, label, enabled, hidden)
        {
        }
    }
}
