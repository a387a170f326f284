// Stand-in for the FDT 2 standard's Fdt.Frame.IFrame interface.
namespace Fdt.Frame
{
    public interface IFrame
    {
    }
}
