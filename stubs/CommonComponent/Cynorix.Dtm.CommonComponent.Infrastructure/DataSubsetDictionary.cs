// Stand-in for the DTM component runtime's instance data: data subsets by key.
using System.Collections.Generic;
using Fdt.Frame.Storage;

namespace Cynorix.Dtm.CommonComponent.Infrastructure
{
    public class DataSubsetDictionary : IDataSubsetDictionary
    {
        private readonly Dictionary<string, DataSubset> _subsets = new Dictionary<string, DataSubset>();

        public bool TryGetValue(string key, out IDataSubset dataSubset)
        {
            DataSubset subset;
            bool found = _subsets.TryGetValue(key, out subset);
            dataSubset = subset;
            return found;
        }

        public void Add(string key, byte[] data)
        {
            _subsets.Add(key, new DataSubset(data));
        }

        public bool Remove(string key)
        {
            return _subsets.Remove(key);
        }

        internal Dictionary<string, byte[]> Copy()
        {
            var copy = new Dictionary<string, byte[]>();
            foreach (var subset in _subsets)
            {
                copy.Add(subset.Key, subset.Value.ReadData());
            }
            return copy;
        }

        internal void Restore(Dictionary<string, byte[]> data)
        {
            _subsets.Clear();
            foreach (var subset in data)
            {
                _subsets.Add(subset.Key, new DataSubset(subset.Value));
            }
        }
    }
}
