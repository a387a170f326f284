// Stand-in for Fdt.Frame.Storage.IDataSubsetDictionary, an interface of the FDT 2 standard (only what the parts call).
namespace Fdt.Frame.Storage
{
    public interface IDataSubsetDictionary
    {
        bool TryGetValue(string key, out IDataSubset dataSubset);
        void Add(string key, byte[] data);
        bool Remove(string key);
    }
}
