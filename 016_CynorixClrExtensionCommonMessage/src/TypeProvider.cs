namespace Cynorix.ClrExtension.Common.Messages
{
    #region Type Imports

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;

    #endregion

    /// <summary>
    /// Resolves not easily parsable types, e.g. like generic types.
    /// </summary>
    internal class TypeProvider
    {
        /// <summary>
        /// Flat list with all contained generic types.
        /// </summary>
        private readonly List<TypeProvider> _genericTypes;

        /// <summary>
        /// Initializes a new instance of the <see cref="TypeProvider"/> class.
        /// </summary>
        /// <param name="assemblyQualifiedName">The assembly qualified name of the type.</param>
        /// <param name="fullName">The full-name of the type.</param>
        /// <param name="assemblyName">The full-name with assembly version, culture, and public-key of the assembly.</param>
        /// <param name="genericTypes">List containing all included generic types.</param>
        /// <remarks>This ctor is for generic types. Generic types conain additional types.</remarks>
        private TypeProvider(String assemblyQualifiedName, String fullName, String assemblyName, IEnumerable<TypeProvider> genericTypes)
        {
            AssemblyQualifiedName = assemblyQualifiedName;
            FullName = fullName;
            AssemblyName = assemblyName;

            _genericTypes = new List<TypeProvider>(genericTypes);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TypeProvider"/> class.
        /// </summary>
        /// <param name="assemblyQualifiedName">The assembly qualified name of the type.</param>
        /// <param name="fullName">The full-name of the type.</param>
        /// <param name="assemblyName">The full-name with assembly version, culture, and public-key of the assembly.</param>
        /// <remarks>This is for non-generic types. They contain no additional information.</remarks>
        private TypeProvider(String assemblyQualifiedName, String fullName, String assemblyName)
        {
            AssemblyQualifiedName = assemblyQualifiedName;
            FullName = fullName;
            AssemblyName = assemblyName;

            _genericTypes = null;
        }

        /// <summary>
        /// Gets the assembly qualified name.
        /// </summary>
        /// <value>The assembly qualified name.</value>
        public String AssemblyQualifiedName { get; private set; }

        /// <summary>
        /// Gets the full-name of the type.
        /// </summary>
        /// <value>The full name of the type.</value>
        public String FullName { get; private set; }

        /// <summary>
        /// Gets or sets the assembly name.
        /// </summary>
        /// <value>The assembly name.</value>
        public String AssemblyName { get; set; }

        /// <summary>
        /// Gets an instance from an assembly qualified name by parsing the name and creating all used types.
        /// </summary>
        /// <param name="assemblyQualifiedName">The fully assembly qualified name.</param>
        /// <returns>A new instance of <see cref="TypeProvider"/>.</returns>
        public static TypeProvider ParseAssemblyQualifiedName(String assemblyQualifiedName)
        {
            // Split name at Generic-Types
            Int32 numberOfNestedGenericTypesIndex = assemblyQualifiedName.IndexOf('`');
            // A name without a backtick has no generic arguments and is split at its first comma
            // only.
            if (numberOfNestedGenericTypesIndex < 0)
            {
                // Type is not Generic, and we need no further parsing
                return ParseNonGenericType(assemblyQualifiedName);
            }

            // Nested arguments contain their own brackets, so the outer list closes at the last
            // ']' in the string.
            int endGenericDefineIndex = assemblyQualifiedName.LastIndexOf(']'); // Can't find proper index so we have to walk backwards
            int beginGenericDefineIndex = assemblyQualifiedName.IndexOf('[');

            if (beginGenericDefineIndex < 0 || endGenericDefineIndex < 0 || endGenericDefineIndex <= beginGenericDefineIndex)
            {
                throw new ArgumentException("The provided name is invalid and cannot be parsed.", "assemblyQualifiedName");
            }

            int numberOfGenericTypes;
            // The arity sits between the backtick and the first '[', e.g. "2" in
            // "Dictionary`2[[...],[...]]"; it is checked against the number of arguments found.
            if (!Int32.TryParse(ExtractSubstring(assemblyQualifiedName, numberOfNestedGenericTypesIndex + 1, beginGenericDefineIndex - 1), NumberStyles.Integer,
                CultureInfo.InvariantCulture, out numberOfGenericTypes))
            {
                throw new ArgumentException("The provided name is invalid and cannot be parsed.", "assemblyQualifiedName");
            }

            List<String> genericTypeElements = new List<String>();
            String containingGenericTypes = ExtractSubstring(assemblyQualifiedName, beginGenericDefineIndex + 1, endGenericDefineIndex - 1);

            String accumulator = String.Empty;
            Int32 innerGenericBlockEscape = 0;

            // Walks the argument list at depth zero, collecting the text inside each outermost
            // bracket pair as one argument; inner brackets are kept as part of that text.
            for (Int32 iter = 0; iter < containingGenericTypes.Length; iter++)
            {
                if (containingGenericTypes[iter] == ']')
                {
                    // Decrement happens before the append check, so the closing bracket of an
                    // argument is never copied into it.
                    innerGenericBlockEscape--;

                    if (innerGenericBlockEscape == 0)
                    {
                        genericTypeElements.Add(accumulator);
                        accumulator = String.Empty;
                    }
                }

                if (innerGenericBlockEscape > 0)
                {
                    accumulator += containingGenericTypes[iter];
                }

                // Increment happens after the append check, so the opening bracket of an argument
                // is left out while inner ones are kept.
                if (containingGenericTypes[iter] == '[')
                {
                    innerGenericBlockEscape++;
                }
            }

            // Unbalanced brackets, text left after the last argument, or an argument count
            // different from the arity mark the name as malformed.
            if (innerGenericBlockEscape != 0 || accumulator.Length > 0 || genericTypeElements.Count != numberOfGenericTypes)
            {
                throw new ArgumentException("The provided name is invalid and cannot be parsed.", "assemblyQualifiedName");
            }

            var typeProviderList = new List<TypeProvider>();
            foreach (var elem in genericTypeElements)
            {
                // Each argument is parsed recursively, so arguments that are themselves generic
                // are handled the same way.
                var t = ParseAssemblyQualifiedName(elem);
                typeProviderList.Add(t);
            }

            int firstCommaIndex = assemblyQualifiedName.IndexOf(',', endGenericDefineIndex);

            if (firstCommaIndex < 0)
            {
                throw new ArgumentException("The provided name is invalid and cannot be parsed.", "assemblyQualifiedName");
            }

            // Unlike ParseNonGenericType, this skips only the comma and trims, so the space after
            // it is optional.
            string assemblyName = assemblyQualifiedName.Substring(firstCommaIndex + 1).Trim();
            // The full name keeps the backtick and arity, e.g. "List`1", the form Assembly.GetType
            // expects for an open generic.
            string fullName = ExtractSubstring(assemblyQualifiedName, 0, beginGenericDefineIndex - 1);

            return new TypeProvider(assemblyQualifiedName, fullName, assemblyName, typeProviderList);
        }

        /// <summary>
        /// Creates a type from the provided name using reflection.
        /// </summary>
        /// <returns>A type matching this type provider.</returns>
        public Type CreateType()
        {
            AssemblyName assemblyName = new AssemblyName(AssemblyName);
            List<Assembly> assemblies = new List<Assembly>(
                from it in AppDomain.CurrentDomain.GetAssemblies() where it.GetName().Name == assemblyName.Name select it);

            // Query loaded assemblies
            Assembly assembly;
            if (assemblies.Count == 0)
            {
                assembly = null; // Unknown assembly
            }
            else if (assemblies.Count == 1)
            {
                assembly = assemblies[0];
            }
            else
            {
                // With several loaded copies the version must match exactly, otherwise no assembly
                // is chosen and the result is null.
                assembly = assemblies.FirstOrDefault(it => it.GetName().Version == assemblyName.Version);
            }

            // return null if assembly is unknown (all loaded assemblies have been iterated and could not retrieve a type with the right version);
            if (assembly == null)
            {
                return null;
            }

            Type result = assembly.GetType(FullName, false);

            // return null as there is no type matching the provided name
            if (result == null)
            {
                return null;
            }

            // if it is a non-generic type we are done
            if (_genericTypes == null)
            {
                return result;
            }

            // otherwise get all generic types
            List<Type> types = new List<Type>();
            // If any argument cannot be resolved the whole generic type is null rather than partly
            // built.
            foreach (var genericType in _genericTypes)
            {
                var type = genericType.CreateType();
                if (type == null)
                {
                    return null;
                }

                types.Add(type);
            }

            // Turns the open definition into the closed type, in the same argument order as the
            // name.
            return result.MakeGenericType(types.ToArray());
        }

        /// <summary>
        /// Parses a non-generic type and returns a type provider for it.
        /// </summary>
        /// <param name="assemblyQualifiedName">The assembly qualified name.</param>
        /// <returns>The type provider for the assembly qualified name.</returns>
        private static TypeProvider ParseNonGenericType(string assemblyQualifiedName)
        {
            int firstCommaIndex = assemblyQualifiedName.IndexOf(',');
            // The offset of two assumes a space follows the comma; Trim covers extra whitespace.
            string assemblyName = assemblyQualifiedName.Substring(firstCommaIndex + 2).Trim();
            string fullName = assemblyQualifiedName.Substring(0, firstCommaIndex).Trim();

            return new TypeProvider(assemblyQualifiedName, fullName, assemblyName);
        }

        /// <summary>
        /// Extracts a substring from a string with both start and end index.
        /// </summary>
        /// <param name="original">The original string.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="endIndex">The end index.</param>
        /// <returns>The substring starting at the start index and ending at the end index.</returns>
        private static String ExtractSubstring(String original, Int32 startIndex, Int32 endIndex)
        {
            // Both ends are inclusive: indexes 2 to 4 give three characters.
            return original.Substring(startIndex, endIndex - startIndex + 1);
        }

        /// <summary>
        /// Converts the complete wrapper into a string.
        /// </summary>
        /// <returns>The full string converted with this type provider.<see cref="TypeProvider.AssemblyQualifiedName"/></returns>
        public override string ToString()
        {
            return AssemblyQualifiedName;
        }
    }
}
