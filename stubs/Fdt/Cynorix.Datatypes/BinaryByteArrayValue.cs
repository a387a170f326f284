// Stand-in for Cynorix.Datatypes.BinaryByteArrayValue, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Datatypes
{
    public class BinaryByteArrayValue : DataValue
    {
        public BinaryByteArrayValue(byte[] value)
            : base(value)
        {
        }
    }
}
