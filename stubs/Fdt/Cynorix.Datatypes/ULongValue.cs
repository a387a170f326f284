// Stand-in for Cynorix.Datatypes.ULongValue, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Datatypes
{
    public class ULongValue : DataValue
    {
        public ULongValue(ulong value)
            : base(value)
        {
        }
    }
}
