using System.Runtime.Serialization;
using Fdt;

// Stand-in for Cynorix.Dtm.Functions.ExecutableFunction, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm.Functions
{
    [DataContract]
    public class ExecutableFunction : FunctionItem
    {
        public int FunctionId { get; set; }

        [DataMember]
        public ApplicationId? ApplicationId { get; set; }
    }
}
