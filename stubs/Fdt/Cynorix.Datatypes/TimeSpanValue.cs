// Stand-in for Cynorix.Datatypes.TimeSpanValue, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Datatypes
{
    public class TimeSpanValue : DataValue
    {
        public TimeSpanValue(System.TimeSpan value)
            : base(value)
        {
        }
    }
}
