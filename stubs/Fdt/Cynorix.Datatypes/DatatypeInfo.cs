// Stand-in for Cynorix.Datatypes.DatatypeInfo, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Datatypes
{
    public class DatatypeInfo
    {
        public Datatype Datatype { get; set; }
        public EnumInfo Enumerator { get; set; }
    }
}
