// Stand-in for the FDT 2 standard's Fdt.Frame.ITrace interface.
namespace Fdt.Frame
{
    public interface ITrace
    {
    }
}
