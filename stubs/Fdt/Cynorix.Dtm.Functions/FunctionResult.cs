// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Functions
{

    /// <summary>What a function returns.</summary>
    [DataContract]
    public class FunctionResult
    {
        [DataMember]
        public FdtList<FunctionArgument> ResultParameters { get; set; }
    }
}
