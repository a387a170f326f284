using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.ComponentImplementation.Utilities;

namespace SydaRio.FdtContainer.DbAdapter
{
    /// <summary>
    /// Limits which types can be restored from saved data. It resolves this assembly and the
    /// runtime assembly by simple name, so saved data still binds after their versions change.
    /// </summary>
    internal sealed class DbAdapterVersionIndepenentDeserializationBinder : TypeBinderBase
    {
        public DbAdapterVersionIndepenentDeserializationBinder()
        {
            // The allow list covers this assembly, the core library and the binder's own assembly.
            // The boolean flags are passed to the base class as they stand.
            AddToWhiteList(GetType().Assembly.GetName(), true, true);
            AddToWhiteList(typeof(string).Assembly.GetName(), true, false);
            AddToWhiteList(typeof(TypeBinderBase).Assembly.GetName(), true, false);
        }

        /// <summary>
        /// Gets the name of the bitmap list.
        /// </summary>
        /// <returns></returns>
        private static string GetBitmapListName()
        {
            string bitmapListName = BitmapListType.FullName;
            int commaIndex = bitmapListName.IndexOf(',');
            if (commaIndex != -1)
            {
                // This strips everything after the first comma, so the match prefix does not
                // depend on the assembly qualification inside the generic type name.
                bitmapListName = bitmapListName.Substring(0, commaIndex);
            }
            return bitmapListName;
        }

        /// <summary>
        /// Overriden to specify how to get the Type object with the specified name.
        /// </summary>
        /// <param name="assemblyName">The strong assembly name.</param>
        /// <param name="typeName">The type name.</param>
        /// <returns>The type instance just by input.should never be null</returns>
        /// <exception cref="ArgumentNullException">assemblyName,typeName</exception>
        protected override Type BindToTypeUnsafe(string assemblyName, string typeName)
        {
            if (assemblyName == null)
            {
                throw new ArgumentNullException("assemblyName");
            }
            if (typeName == null)
            {
                throw new ArgumentNullException("typeName");
            }
            // Only the start of the name is compared. A saved name carrying an old version,
            // culture or key still maps to the currently loaded assembly.
            if (assemblyName.StartsWith(CurrentAssembyName, StringComparison.OrdinalIgnoreCase))
            {
                return CurrentAssemby.GetType(typeName);
            }
            else if (assemblyName.StartsWith(RuntimeAssembyName, StringComparison.OrdinalIgnoreCase))
            {
                return RuntimeAssemby.GetType(typeName);
            }
            else if (typeName.StartsWith(BitmapListName, StringComparison.OrdinalIgnoreCase))
            {
                return BitmapListType;
            }
            else
            {
                // Any other type is resolved through its fully qualified name, for example "Ns.T,
                // Asm, Version=...".
                return Type.GetType(string.Format(CultureInfo.InvariantCulture, "{0}, {1}", typeName, assemblyName));
            }
        }

        /// <summary>
        /// The type of the list, which will contains the dtm bitmaps
        /// </summary>
        private static readonly Type BitmapListType = typeof(List<DtmBitmapItem>);

        /// <summary>
        /// The name of the list
        /// </summary>
        private static readonly string BitmapListName = GetBitmapListName();

        /// <summary>
        /// The assemby running this binder object
        /// </summary>
        private static readonly Assembly CurrentAssemby = Assembly.GetExecutingAssembly();

        /// <summary>
        /// The name of the assemby running this binder object
        /// </summary>
        private static readonly string CurrentAssembyName = CurrentAssemby.GetName().Name;

        /// <summary>
        /// The runtime assembly
        /// </summary>
        private static readonly Assembly RuntimeAssemby = typeof(RuntimeFactory).Assembly;

        /// <summary>
        /// The name of the runtime assembly
        /// </summary>
        private static readonly string RuntimeAssembyName = RuntimeAssemby.GetName().Name;
    }
}
