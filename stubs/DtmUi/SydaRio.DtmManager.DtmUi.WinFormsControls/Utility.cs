// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.WinFormsControls): measuring helpers for the controls.
using System.Drawing;
using System.Windows.Forms;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    public static class Utility
    {
        /// <summary>Size of the text as the button draws it.</summary>
        public static Size MeasureButtonBaseString(ButtonBase button, string text)
        {
            return TextRenderer.MeasureText(text ?? string.Empty, button.Font);
        }
    }
}
