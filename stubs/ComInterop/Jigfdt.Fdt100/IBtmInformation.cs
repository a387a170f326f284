// Stands in for the FDT 1.2 COM interface IBtmInformation (Jigfdt.Fdt100 interop): a block DTM's BtmInfo XML.
namespace Jigfdt.Fdt100
{
    public interface IBtmInformation
    {
        string GetInformation();
    }
}
