// Stand-in for Cynorix.Datatypes.EnumType, an enum of the FDT 2 standard (only what the parts call).
namespace Cynorix.Datatypes
{
    public enum EnumType
    {
        UnsignedIntType,
        EnumArray
    }
}
