// Stands in for the FDT 2 standard's FunctionGroup (Cynorix.Dtm.Functions): a named group of function items.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Functions
{
    [DataContract]
    public class FunctionGroup : FunctionItem
    {
        [DataMember]
        public ApplicationId? ApplicationId { get; set; }

        [DataMember]
        public FdtList<FunctionItem> FunctionItems { get; set; }
    }
}
