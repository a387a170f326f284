// Stand-in for Cynorix.Datatypes.StringValue, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Datatypes
{
    public class StringValue : DataValue
    {
        public StringValue(string value)
            : base(value)
        {
        }

        public string Text
        {
            get { return (string)Value; }
            set { Value = value; }
        }
    }
}
