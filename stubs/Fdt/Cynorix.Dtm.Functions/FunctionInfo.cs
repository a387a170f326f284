// Stand-in for Cynorix.Dtm.Functions.FunctionInfo, a class of the FDT 2 standard (only what the parts call).
using Fdt;
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Functions
{
    [DataContract]
    public class FunctionInfo : FdtDatatype<FunctionInfo>
    {
        [DataMember]
        public FdtList<FunctionItem> FunctionItems { get; set; }
        [DataMember]
        public int? DefaultFunctionId { get; set; }
    }
}
