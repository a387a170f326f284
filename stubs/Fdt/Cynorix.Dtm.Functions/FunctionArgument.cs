// Stand-in for Cynorix.Dtm.Functions.FunctionArgument, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm.Functions
{
    public class FunctionArgument
    {
    }
}
