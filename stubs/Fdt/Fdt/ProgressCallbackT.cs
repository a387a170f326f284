// Stand-in for the FDT 2 standard's ProgressCallback<T> delegate (progress with an intermediate result).
namespace Fdt
{
    public delegate void ProgressCallback<T>(ProgressInfo<T> progressInfo, object asyncState);
}
