// Stand-in for the FDT 2 standard's Fdt.Frame.ITopology interface.
namespace Fdt.Frame
{
    public interface ITopology
    {
    }
}
