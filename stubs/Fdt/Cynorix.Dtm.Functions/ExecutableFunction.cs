using System.Runtime.Serialization;
using Fdt;

// Stand-in for Cynorix.Dtm.Functions.ExecutableFunction, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm.Functions
{
    [DataContract]
    [KnownType(typeof(UiFunction))]
    public class ExecutableFunction : FunctionItem
    {
        public ExecutableFunction()
        {
        }

        public ExecutableFunction(int functionId, string label, bool enabled, bool hidden)
        {
            FunctionId = functionId;
            Label = label;
            Enabled = enabled;
            Hidden = hidden;
        }

        [DataMember]
        public int FunctionId { get; set; }

        [DataMember]
        public Fdt.ApplicationId? ApplicationId { get; set; }
    }
}
