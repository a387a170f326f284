// Stand-in for the FDT 2 standard's ProgressCallback delegate.
namespace Fdt
{
    public delegate void ProgressCallback(ProgressInfo progressInfo, object asyncState);
}
