// Stand-in for Cynorix.Dtm.Functions.FunctionItem, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm.Functions
{
    public abstract class FunctionItem
    {
        public string Label { get; set; }
        public string Descriptor { get; set; }
    }
}
