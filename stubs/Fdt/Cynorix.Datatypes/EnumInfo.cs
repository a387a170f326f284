// Stand-in for Cynorix.Datatypes.EnumInfo, a class of the FDT 2 standard (only what the parts call).
using System;
using Fdt;

namespace Cynorix.Datatypes
{
    public class EnumInfo
    {
        public Datatype Datatype { get; set; }
        public EnumType Type { get; set; }
        public FdtList<EnumEntry> EnumEntries { get; set; }
    }
}
