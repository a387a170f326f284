// Stand-in for the FDT 2 standard's Cynorix.Dtm.Functions.FunctionInfo data type.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Functions
{
    [DataContract]
    public class FunctionInfo : FdtDatatype<FunctionInfo>
    {
    }
}
