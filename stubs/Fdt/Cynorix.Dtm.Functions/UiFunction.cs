// Stand-in for the FDT 2 standard's UiFunction: a user interface function item offered by a DTM.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Functions
{
    [DataContract]
    public class UiFunction : FunctionItem
    {
        public UiFunction()
        {
        }

        public UiFunction(int functionId, string label, bool enabled, bool hidden)
            : base(functionId, label, enabled, hidden)
        {
        }

        [DataMember]
        public ApplicationId? ApplicationId { get; set; }
    }
}
