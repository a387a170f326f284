using System.Runtime.InteropServices;

namespace Cynorix.ClrExtension
{
    /// <summary>
    /// Provides means for including UI assemblies of different managed runtimes.
    /// </summary>
    [ComVisible(true)]
    public interface ISxSActiveXHost {
        /// <summary>
        /// Returns a reference to the IUiControl Interface of the loaded control.
        /// </summary>
        /// <param name="objectReference">Serialization of a <see cref="DynamicClassReference"/> object.</param>
        void LoadUiControl(string objectReference);
    }
}
