// Stands in for the FDT 2 standard's Cynorix.Dtm.IO.IECDatatype: the IEC 61131-3 data types an
// I/O signal maps to (the members the parts use).
using System.Runtime.Serialization;

namespace Cynorix.Dtm.IO
{
    [DataContract]
    public enum IECDatatype
    {
        [EnumMember] INT,
        [EnumMember] DINT,
        [EnumMember] UINT,
        [EnumMember] UDINT,
        [EnumMember] REAL,
        [EnumMember] LREAL,
        [EnumMember] String,
        [EnumMember] BOOL,
        [EnumMember] BYTE,
        [EnumMember] WORD,
        [EnumMember] DWORD,
        [EnumMember] LWORD,
        [EnumMember] SINT,
        [EnumMember] LINT,
        [EnumMember] USINT,
        [EnumMember] ULINT,
        [EnumMember] TIME,
        [EnumMember] DATE,
        [EnumMember] TimeOfDay,
        [EnumMember] DateAndTime,
        [EnumMember] STRING,
        [EnumMember] WSTRING
    }
}
