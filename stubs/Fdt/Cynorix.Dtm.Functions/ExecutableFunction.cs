// Stand-in for Cynorix.Dtm.Functions.ExecutableFunction, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm.Functions
{
    public class ExecutableFunction : FunctionItem
    {
        public int FunctionId { get; set; }
    }
}
