using System.Drawing;
using System.Windows.Forms;

namespace Act20cParameterUI.Controls.CustomControls
{
    /// <summary>
    /// A radio button without text whose circle sits in the middle of its cell, so a row of them
    /// lines up under the columns of the table header.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CenteredRadioButton : RadioButton
    {
        public CenteredRadioButton()
        {
            CheckAlign = ContentAlignment.MiddleCenter;
            Text = string.Empty;
            AutoCheck = false;
            Size = new Size(40, 20);
        }
    }
}
