// Stand-in for the FDT 2 standard's Cynorix.Communication.ScanMode: how much of a bus a scan request covers.
namespace Cynorix.Communication
{
    public enum ScanMode
    {
        AllAddresses,
        SingleAddress
    }
}
