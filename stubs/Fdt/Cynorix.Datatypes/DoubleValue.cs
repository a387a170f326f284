// Stand-in for Cynorix.Datatypes.DoubleValue, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Datatypes
{
    public class DoubleValue : DataValue
    {
        public DoubleValue(double value)
            : base(value)
        {
        }
    }
}
