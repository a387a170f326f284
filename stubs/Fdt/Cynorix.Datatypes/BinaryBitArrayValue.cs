// Stand-in for Cynorix.Datatypes.BinaryBitArrayValue, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Datatypes
{
    public class BinaryBitArrayValue : DataValue
    {
        public BinaryBitArrayValue(System.Collections.BitArray value)
            : base(value)
        {
        }
    }
}
