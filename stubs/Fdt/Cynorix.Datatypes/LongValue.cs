// Stand-in for Cynorix.Datatypes.LongValue, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Datatypes
{
    public class LongValue : DataValue
    {
        public LongValue(long value)
            : base(value)
        {
        }
    }
}
