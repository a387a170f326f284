// Stand-in for Cynorix.Datatypes.Datatype, an enum of the FDT 2 standard (only what the parts call).
namespace Cynorix.Datatypes
{
    public enum Datatype
    {
        BinaryBitArray,
        BinaryByteArray,
        Boolean,
        Byte,
        DateTime,
        Double,
        Enum,
        Float,
        Int,
        Long,
        String,
        TBinaryBitArray,
        TBinaryByteArray,
        TBool,
        TByte,
        TDateTime,
        TDouble,
        TEnum,
        TFloat,
        TInt,
        TLong,
        TString,
        TTimeSpan,
        TUInt,
        TULong,
        TimeSpan,
        UInt,
        ULong
    }
}
