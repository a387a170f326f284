// Stand-in for Cynorix.Dtm.Functions.ApplicationSpecificActionItem, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm.Functions
{
    public class ApplicationSpecificActionItem
    {
        public int ActionId { get; set; }
        public string Label { get; set; }
        public bool Enabled { get; set; }
        public string Descriptor { get; set; }
    }
}
