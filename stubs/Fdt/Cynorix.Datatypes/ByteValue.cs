// Stand-in for Cynorix.Datatypes.ByteValue, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Datatypes
{
    public class ByteValue : DataValue
    {
        public ByteValue(byte value)
            : base(value)
        {
        }
    }
}
