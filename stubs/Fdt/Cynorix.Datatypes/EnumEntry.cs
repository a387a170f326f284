// Stand-in for Cynorix.Datatypes.EnumEntry, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Datatypes
{
    public class EnumEntry
    {
        public EnumEntry(uint index, string label)
        {
            Index = index;
            Label = label;
        }

        public string Label { get; private set; }
        public uint Index { get; private set; }
    }
}
