// Stand-in for the FDT 2 standard's ProgressCallback: receives the progress of an operation.
namespace Fdt
{
    public delegate void ProgressCallback(ProgressInfo progressInfo, object asyncState);
}
