// Stand-in for the FDT 2 standard's ProgressCallback<T>: receives progress with a partial result.
namespace Fdt
{
    public delegate void ProgressCallback<T>(ProgressInfo<T> progressInfo, object asyncState);
}
