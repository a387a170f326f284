// Stand-in for the container's deserialization binder base: it binds only types of white-listed
// assemblies and hands the binding itself to the subclass. An entry with strongNameOnly also needs the
// white-listed public key token; one with requiredAdapterType must resolve to a type. Anything else
// is refused with a SerializationException.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace OEMFDTContainer.Runtime.ComponentImplementation.Utilities
{
    public abstract class TypeBinderBase : SerializationBinder
    {
        private readonly List<Tuple<AssemblyName, bool, bool>> _whiteList = new List<Tuple<AssemblyName, bool, bool>>();

        protected void AddToWhiteList(AssemblyName assemblyName, bool strongNameOnly, bool requiredAdapterType)
        {
            _whiteList.Add(Tuple.Create(assemblyName, strongNameOnly, requiredAdapterType));
        }

        protected abstract Type BindToTypeUnsafe(string assemblyName, string typeName);

        public override Type BindToType(string assemblyName, string typeName)
        {
            var requested = new AssemblyName(assemblyName);
            var entry = _whiteList.FirstOrDefault(e => Allows(e.Item1, e.Item2, requested));
            if (entry == null)
            {
                throw new SerializationException("Type not allowed: " + typeName + ", " + assemblyName);
            }
            var type = BindToTypeUnsafe(assemblyName, typeName);
            if (type == null && entry.Item3)
            {
                throw new SerializationException("Type not found: " + typeName + ", " + assemblyName);
            }
            return type;
        }

        private static bool Allows(AssemblyName allowed, bool strongNameOnly, AssemblyName requested)
        {
            if (!string.Equals(allowed.Name, requested.Name, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            if (!strongNameOnly)
            {
                return true;
            }
            var allowedToken = allowed.GetPublicKeyToken() ?? new byte[0];
            var requestedToken = requested.GetPublicKeyToken() ?? new byte[0];
            return allowedToken.SequenceEqual(requestedToken);
        }
    }
}
