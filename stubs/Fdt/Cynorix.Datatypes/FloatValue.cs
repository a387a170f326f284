// Stand-in for Cynorix.Datatypes.FloatValue, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Datatypes
{
    public class FloatValue : DataValue
    {
        public FloatValue(float value)
            : base(value)
        {
        }
    }
}
