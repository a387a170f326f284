// Stand-in for the FDT 2 standard's Fdt.Frame.Storage.IDataSubsetDictionary interface.
using System.Collections.Generic;

namespace Fdt.Frame.Storage
{
    public interface IDataSubsetDictionary : IEnumerable<KeyValuePair<string, IDataSubset>>
    {
        IDataSubset this[string key] { get; }
        IDataSubset Add(string key, byte[] data);
        IDataSubset Add(string key, byte[] data, string descriptor);
        void Clear();
        bool ContainsKey(string key);
        bool Remove(string key);
        bool TryGetValue(string key, out IDataSubset dataSubset);
    }
}
