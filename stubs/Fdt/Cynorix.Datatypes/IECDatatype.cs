// Stand-in for Cynorix.Datatypes.IECDatatype, the FDT 2 standard's IEC 61131 data types of a process signal (only what the parts call).
namespace Cynorix.Datatypes
{
    public enum IECDatatype
    {
        BOOL,
        BYTE,
        WORD,
        DWORD,
        LWORD,
        SINT,
        INT,
        DINT,
        LINT,
        USINT,
        UINT,
        UDINT,
        ULINT,
        REAL,
        LREAL,
        TIME,
        DATE,
        TimeOfDay,
        DateAndTime,
        STRING,
        String = STRING,
        WSTRING,
    }
}
