using System.Drawing;

namespace Act20cParameterUI.Properties
{
    /// <summary>
    /// Tool strip images of the ParameterView. The images are blank placeholders of the sizes the controls show them in.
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
