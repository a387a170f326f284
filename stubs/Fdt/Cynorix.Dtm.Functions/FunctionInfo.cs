// Stands in for the FDT 2 standard's FunctionInfo (Cynorix.Dtm.Functions): a DTM's function list and its default function.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Functions
{
    [DataContract]
    public class FunctionInfo
    {
        [DataMember]
        public int? DefaultFunctionId { get; set; }

        [DataMember]
        public FdtList<FunctionItem> FunctionItems { get; set; }
    }
}
