/*
 * Supplies the type binder that DTMCatalogIcons gives to BinaryFormatter when it reads the icon ID
 * map. It registers this assembly and the one defining Dictionary<string, string> with the base
 * whitelist, and it resolves each requested type by its assembly-qualified name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using OEMFDTContainer.Runtime.ComponentImplementation.Utilities;

namespace SydaRio.FdtContainer.DbAdapter
{
    internal sealed class IconDeserializationBinder : TypeBinderBase
    {
        public IconDeserializationBinder()
        {
            base.AddToWhiteList(GetType().Assembly.GetName(), strongNameOnly: true, requiredAdapterType: true);
            base.AddToWhiteList(typeof(Dictionary<string, string>).Assembly.GetName(), strongNameOnly: true, requiredAdapterType: false);
        }

        protected override Type BindToTypeUnsafe(string assemblyName, string typeName)
        {
            // Joins the names as "Type, Assembly", the form Type.GetType expects. A type that
            // cannot be found yields null rather than an exception.
            return Type.GetType(string.Format(
                CultureInfo.InvariantCulture,
                "{0}, {1}",
                typeName,
                assemblyName));
        }
    }
}
