// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Functions
{

    /// <summary>A menu entry that runs a function.</summary>
    [DataContract]
    public abstract class ExecutableFunction : FunctionItem
    {
        [DataMember]
        public int FunctionId { get; set; }

        [DataMember]
        public ApplicationId? ApplicationId { get; set; }

        [DataMember]
        public bool Enabled { get; set; }
    }
}
