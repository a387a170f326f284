using System.Runtime.Serialization;

// Stand-in for Cynorix.Dtm.Functions.ExecutableFunction, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm.Functions
{
    [DataContract]
    [KnownType(typeof(UiFunction))]
    public class ExecutableFunction : FunctionItem
    {
        [DataMember]
        public int FunctionId { get; set; }

        [DataMember]
        public ApplicationId? ApplicationId { get; set; }
    }
}
