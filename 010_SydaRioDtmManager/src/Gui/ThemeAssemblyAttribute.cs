using System;

namespace SydaRio.DtmManager.Gui
{
    /// <summary>
    /// This attribute gives back the source of an UIFunction theme.
    /// </summary>
    [AttributeUsage( AttributeTargets.Class, Inherited = false, AllowMultiple = true )]
    public class ThemeAssemblyAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ThemeAssemblyAttribute"/> class.
        /// </summary>
        /// <param name="assemblyName">Name of the assembly.</param>
        public ThemeAssemblyAttribute( string assemblyName )
        {
            // Several of these attributes may be placed on one class, each naming one assembly.
            AssemblyName = assemblyName;
        }

        /// <summary>
        /// Gets or sets the name of the assembly.
        /// </summary>
        public string AssemblyName { get; set; }
    }
}
