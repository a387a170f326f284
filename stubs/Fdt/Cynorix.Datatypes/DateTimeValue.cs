// Stand-in for Cynorix.Datatypes.DateTimeValue, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Datatypes
{
    public class DateTimeValue : DataValue
    {
        public DateTimeValue(System.DateTime value)
            : base(value)
        {
        }
    }
}
