// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Functions
{

    /// <summary>A function that opens a user interface.</summary>
    [DataContract]
    public class UiFunction : ExecutableFunction
    {
        public UiFunction()
        {
        }

        public UiFunction(int functionId, string label, bool enabled, bool hidden)
        {
            FunctionId = functionId;
            Label = label;
            Enabled = enabled;
            Hidden = hidden;
        }
    }
}
