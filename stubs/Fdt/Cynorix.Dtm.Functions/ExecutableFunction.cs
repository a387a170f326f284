// Stands in for the FDT 2 standard's ExecutableFunction (Cynorix.Dtm.Functions): a function the frame can start by id.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Functions
{
    [DataContract]
    public class ExecutableFunction : FunctionItem
    {
        [DataMember]
        public int FunctionId { get; set; }

        [DataMember]
        public ApplicationId? ApplicationId { get; set; }
    }
}
