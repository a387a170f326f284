// Stand-in for Cynorix.Dtm.Functions.FunctionInfo, a class of the FDT 2 standard (only what the parts call).
using Fdt;

namespace Cynorix.Dtm.Functions
{
    public class FunctionInfo
    {
        public FdtList<FunctionItem> FunctionItems { get; set; }

        public int? DefaultFunctionId { get; set; }
    }
}
