// Stand-in for Cynorix.Datatypes.BooleanValue, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Datatypes
{
    public class BooleanValue : DataValue
    {
        public BooleanValue(bool value)
            : base(value)
        {
        }
    }
}
