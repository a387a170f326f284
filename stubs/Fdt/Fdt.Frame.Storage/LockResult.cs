// Stand-in for the FDT 2 standard's Fdt.Frame.Storage.LockResult enumeration (result of starting a dataset transaction). No value is named by the parts that use it.
namespace Fdt.Frame.Storage
{
    public enum LockResult
    {
    }
}
