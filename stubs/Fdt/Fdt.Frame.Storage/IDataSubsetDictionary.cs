// Stand-in for the FDT 2 standard's Fdt.Frame.Storage.IDataSubsetDictionary interface.
namespace Fdt.Frame.Storage
{
    public interface IDataSubsetDictionary
    {
    }
}
