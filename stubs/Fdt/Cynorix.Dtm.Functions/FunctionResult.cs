// Stand-in for Cynorix.Dtm.Functions.FunctionResult, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm.Functions
{
    public class FunctionResult
    {
    }
}
