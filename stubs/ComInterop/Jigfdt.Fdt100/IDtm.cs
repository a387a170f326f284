// Stands in for the FDT 1.2 COM interface IDtm (Jigfdt.Fdt100 interop): a DTM's main COM object.
// The parts only cast it to its information interfaces.
namespace Jigfdt.Fdt100
{
    public interface IDtm
    {
    }
}
