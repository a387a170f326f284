// Stand-in for the FDT 2 standard's Cynorix.Dtm.ConnectMode enumeration (how a DTM connects when communication is enabled). No value is named by the parts that use it.
namespace Cynorix.Dtm
{
    public enum ConnectMode
    {
    }
}
