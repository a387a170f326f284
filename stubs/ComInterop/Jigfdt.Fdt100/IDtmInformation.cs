// Stands in for the FDT 1.2 COM interface IDtmInformation (Jigfdt.Fdt100 interop): the DTM's DtmInfo XML.
namespace Jigfdt.Fdt100
{
    public interface IDtmInformation
    {
        string GetInformation();
    }
}
