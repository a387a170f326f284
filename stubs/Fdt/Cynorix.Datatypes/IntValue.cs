// Stand-in for Cynorix.Datatypes.IntValue, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Datatypes
{
    public class IntValue : DataValue
    {
        public IntValue(int value)
            : base(value)
        {
        }
    }
}
