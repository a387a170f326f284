using System.Diagnostics.CodeAnalysis;
using System.Drawing;

namespace Cynorix.ClrExtension
{
    /// <summary>
    /// Interface for DTM UI Functions.
    /// </summary>
    public interface IUiControl {
        /// <summary>
	    /// Returns the initial size of the UI control (not to be mistaken for the constructed instance, which is "initiated" later)
	    /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        Size GetControlSize();
    }
}
