// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Collections.Generic;

namespace Fdt.Frame.Storage
{
    /// <summary>The named data streams of a dataset; Add creates a stream (null: an empty one).</summary>
    public class InstanceDataCollection
    {
        private readonly Dictionary<string, InstanceDataStream> _streams = new Dictionary<string, InstanceDataStream>();

        public bool ContainsKey(string key) => _streams.ContainsKey(key);

        public void Add(string key, byte[] data)
        {
            var stream = new InstanceDataStream();
            if (data != null)
                stream.WriteData(data);
            _streams.Add(key, stream);
        }

        public bool Remove(string key) => _streams.Remove(key);

        public InstanceDataStream this[string key] => _streams[key];

        public IEnumerable<string> Keys => _streams.Keys;
    }
}
