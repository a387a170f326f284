namespace Cynorix.ClrExtension.Common.Messages
{
    #region Type Imports

    using System;
    using System.Drawing;
    using System.Windows;

    #endregion

    /// <summary>
    /// Implements the <see cref="TypeParser"/>.
    /// </summary>
    public static class TypeParser
    {
        #region Constants

        /// <summary>
        /// Bitmap Type.
        /// </summary>
        /// <remarks>
        /// Required to be referenced explicitly because Bitmap is a known type and
        /// <see cref="Type.GetType(System.String,System.Boolean)"/> does not work.
        /// </remarks>
        private const String BitmapType = "System.Drawing.Bitmap";

        /// <summary>
        /// Icon Type.
        /// </summary>
        /// <remarks>
        /// Required to be referenced explicitly because Icon is a known type and
        /// <see cref="Type.GetType(System.String,System.Boolean)"/> does not work.
        /// </remarks>
        private const String IconType = "System.Drawing.Icon";

        /// <summary>
        /// Size Type.
        /// </summary>
        /// <remarks>
        /// Required to be referenced explicitly because Size is a known type and
        /// <see cref="Type.GetType(System.String,System.Boolean)"/> does not work.
        /// </remarks>
        private const String SizeType = "System.Drawing.Size";

        /// <summary>
        /// MessageBoxButton Type.
        /// </summary>
        /// <remarks>
        /// Required to be referenced explicitly because MessageBoxButton is a known type and
        /// <see cref="Type.GetType(System.String,System.Boolean)"/> does not work.
        /// </remarks>
        private const String MessageBoxButtonType = "System.Windows.MessageBoxButton";

        /// <summary>
        /// MessageBoxImage Type.
        /// </summary>
        /// <remarks>
        /// Required to be referenced explicitly because MessageBoxImage is a known type and
        /// <see cref="Type.GetType(System.String,System.Boolean)"/> does not work.
        /// </remarks>
        private const String MessageBoxImageType = "System.Windows.MessageBoxImage";

        /// <summary>
        /// MessageBoxResult Type.
        /// </summary>
        /// <remarks>
        /// Required to be referenced explicitly because MessageBoxResult is a known type and
        /// <see cref="Type.GetType(System.String,System.Boolean)"/> does not work.
        /// </remarks>
        private const String MessageBoxResultType = "System.Windows.MessageBoxResult";

        /// <summary>
        /// Uri Type.
        /// </summary>
        /// <remarks>
        /// Required to be referenced explicitly because Uri is a known type and
        /// <see cref="Type.GetType(System.String,System.Boolean)"/> does not work.
        /// </remarks>
        private const String UriType = "System.Uri";

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the type of an assembly qualified type.
        /// </summary>
        /// <param name="assemblyQualifiedName">The fully assembly qualified name.</param>
        /// <returns>The type of the name.</returns>
        public static Type GetType(String assemblyQualifiedName)
        {
            string assemblyName;
            String type = GetTypeFullName(assemblyQualifiedName, out assemblyName);
            switch (type)
            {
                // These names are matched on the type name alone, ignoring the assembly part, so
                // any version of the declaring assembly maps to the type loaded here.
                case BitmapType:
                    {
                        return typeof(Bitmap);
                    }

                case IconType:
                    {
                        return typeof(Icon);
                    }

                case SizeType:
                    {
                        return typeof(System.Drawing.Size);
                    }

                case MessageBoxButtonType:
                case MessageBoxImageType:
                case MessageBoxResultType:
                    {
                        return GetMessageBoxType(type);
                    }

                case UriType:
                    {
                        return typeof(Uri);
                    }

                default:
                    {
                        // Tried first because it handles plain names in one call; false makes a
                        // miss return null instead of throwing.
                        Type t = Type.GetType(assemblyQualifiedName, false); // Default way of obtaining the type, fast and already assembly qualified
                        if (t != null)
                        {
                            return t;
                        }

                        // Fallback that resolves against assemblies already loaded in the
                        // AppDomain, matching generic arguments one by one.
                        t = TypeProvider.ParseAssemblyQualifiedName(assemblyQualifiedName).CreateType();

                        if (t != null)
                        {
                            return t;
                        }

                        // A name neither lookup can resolve yields null; callers receive no
                        // exception from this method.
                        return null;
                    }
            }
        }

        // The WPF message box types are named only here, so the WPF assembly is loaded when one of
        // them is asked for, not whenever a type name is parsed.
        private static Type GetMessageBoxType(String typeFullName)
        {
            switch (typeFullName)
            {
                case MessageBoxButtonType:
                    return typeof(MessageBoxButton);
                case MessageBoxImageType:
                    return typeof(MessageBoxImage);
                default:
                    return typeof(MessageBoxResult);
            }
        }

        /// <summary>
        /// Gets the full name of the type in the assembly qualified type.
        /// </summary>
        /// <param name="assemblyQualifiedName">The full assembly qualified name.</param>
        /// <param name="assemblyName">Import parameters containing the assembly name.</param>
        /// <returns>The full name of the type without assembly.</returns>
        private static String GetTypeFullName(String assemblyQualifiedName, out String assemblyName)
        {
            // The first ',' or '[' ends a plain type name; for a generic name the '[' comes first
            // and the real end lies past the argument list.
            Int32 commaIndex = assemblyQualifiedName.IndexOfAny(new char[] { ',', '[' });

            if (assemblyQualifiedName[commaIndex] == '[')
            {
                // LastIndexOf(']') steps over nested argument brackets, so the comma found after
                // it is the one before the assembly name of the outer type.
                int endGenericDefineIndex = assemblyQualifiedName.LastIndexOf(']');
                commaIndex = assemblyQualifiedName.IndexOf(',', endGenericDefineIndex);
            }

            // The offset of two skips the comma and the space after it, as in "T, Asm" where the
            // assembly name begins with "Asm".
            assemblyName = assemblyQualifiedName.Substring(commaIndex + 2, (assemblyQualifiedName.Length - commaIndex - 2));

            // For "List`1[[X, A]], mscorlib" this gives "List`1[[X, A]]", keeping the argument
            // list in the name.
            return assemblyQualifiedName.Substring(0, commaIndex);
        }

        #endregion
    }
}
