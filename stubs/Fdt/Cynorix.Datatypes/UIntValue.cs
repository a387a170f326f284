// Stand-in for Cynorix.Datatypes.UIntValue, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Datatypes
{
    public class UIntValue : DataValue
    {
        public UIntValue(uint value)
            : base(value)
        {
        }
    }
}
