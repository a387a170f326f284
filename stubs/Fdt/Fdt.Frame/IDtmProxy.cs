// Stand-in for the FDT 2 standard's Fdt.Frame.IDtmProxy interface.
namespace Fdt.Frame
{
    public interface IDtmProxy
    {
    }
}
