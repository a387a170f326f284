// Stand-in for the FDT 2 standard's Fdt.Frame.Storage.IDataset interface.
namespace Fdt.Frame.Storage
{
    public interface IDataset
    {
    }
}
