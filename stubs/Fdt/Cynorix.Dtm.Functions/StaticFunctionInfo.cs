// Stand-in for the FDT 2 standard's Cynorix.Dtm.Functions.StaticFunctionInfo data type.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Functions
{
    [DataContract]
    public class StaticFunctionInfo : FdtDatatype<StaticFunctionInfo>
    {
        [DataMember]
        public FdtList<StaticFunctionDescription> StaticFunctionItems { get; set; }
    }
}
