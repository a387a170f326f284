// Stand-in for the DTM component runtime's instance data: data subsets by key.
using System.Collections;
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

        public IDataSubset this[string key]
        {
            get { return _subsets[key]; }
        }

        public IDataSubset Add(string key, byte[] data)
        {
            return Add(key, data, null);
        }

        public IDataSubset Add(string key, byte[] data, string descriptor)
        {
            var subset = new DataSubset(key, data) { Descriptor = descriptor };
            _subsets.Add(key, subset);
            return subset;
        }

        public void Clear()
        {
            _subsets.Clear();
        }

        public bool ContainsKey(string key)
        {
            return _subsets.ContainsKey(key);
        }

        public IEnumerator<KeyValuePair<string, IDataSubset>> GetEnumerator()
        {
            foreach (var subset in _subsets)
            {
                yield return new KeyValuePair<string, IDataSubset>(subset.Key, subset.Value);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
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
                _subsets.Add(subset.Key, new DataSubset(subset.Key, subset.Value));
            }
        }
    }
}
