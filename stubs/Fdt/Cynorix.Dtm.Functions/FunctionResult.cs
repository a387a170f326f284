// Stand-in for the FDT 2 standard's Cynorix.Dtm.Functions.FunctionResult data type.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Functions
{
    [DataContract]
    public class FunctionResult : FdtDatatype<FunctionResult>
    {
        [DataMember]
        public FdtList<FunctionArgument> ResultParameters { get; set; }
    }
}
