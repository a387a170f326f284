// Stand-in for Cynorix.Datatypes.DataValue, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Datatypes
{
    public abstract class DataValue
    {
        protected DataValue(object value)
        {
            Value = value;
        }

        public object Value { get; protected set; }
    }
}
