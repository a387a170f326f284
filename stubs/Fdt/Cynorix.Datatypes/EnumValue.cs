// Stand-in for Cynorix.Datatypes.EnumValue, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Datatypes
{
    public class EnumValue : DataValue
    {
        public EnumValue(EnumEntry value)
            : base(value)
        {
        }
    }
}
