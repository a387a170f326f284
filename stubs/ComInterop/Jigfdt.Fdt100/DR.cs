// Stands in for DR of the FDT 1.2 interop (Jigfdt.Fdt100), which ActiveXHostWindow names in a using alias;
// none of its members is called.
namespace Jigfdt.Fdt100
{
    public static class DR
    {
    }
}
