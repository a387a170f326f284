using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Cynorix.Dtm.Ui;

namespace Cynorix.ClrExtension
{
    /// <summary>
    /// Provides means for including UI assemblies of different managed runtimes.
    /// </summary>
    [ComVisible(true)]
    public interface ISxSComServer {

        /// <summary>
        /// Returns a COM interface for the UI Function.
        /// </summary>
        /// <param name="dtmRootPath">Path to the DTM root directory.</param>
        /// <param name="assemblyInfo">Serialization of an <see cref="AssemblyInfo"/> object.</param>
        /// <param name="uiFunctionInfo">Serialization of an <see cref="UiFunctionInfo"/> object.</param>
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference")]
        string LoadUiControl(ref string dtmRootPath, string assemblyInfo, string uiFunctionInfo);

	    /// <summary>
        /// Starts the operation of the server after configuring the interaction manager.
        /// </summary>
        void Start(string serializedInteractionManagerConfiguration, ISxSTransporter callback);
    }
}
