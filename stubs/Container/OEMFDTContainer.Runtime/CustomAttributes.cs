// Stand-in for the container's custom attributes: named strings kept with a project or DTM (saved with the project).
using System.Collections.Generic;

namespace OEMFDTContainer.Runtime
{
    public class CustomAttributes : ICustomAttributes
    {
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public IDictionary<string, string> Values
        {
            get { return _values; }
        }

        public bool Exists(string name)
        {
            return _values.ContainsKey(name);
        }

        public string this[string name]
        {
            get { return _values.TryGetValue(name, out var value) ? value : null; }
            set { _values[name] = value; }
        }

        public void Add(string name, string value, bool persistent)
        {
            _values.Add(name, value);
        }
    }
}
