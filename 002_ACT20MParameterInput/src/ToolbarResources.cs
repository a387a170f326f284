using System.Drawing;

namespace ACT20MParameterInput
{
    /// <summary>
    /// Tool strip images of the AxView; blank placeholders of the size the tool strip shows.
    /// </summary>
    internal static class ToolbarResources
    {
        internal static Bitmap NavigationArea
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap IdentificationArea
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
