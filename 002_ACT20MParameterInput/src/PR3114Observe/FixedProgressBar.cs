/*
 * WinForms progress bar that writes its own percentage text. Setting PercentValue moves the bar,
 * repaints it, then draws the label straight onto the control surface. When visual styles are
 * active, SetWindowTheme is called on the native window once its handle exists, and the background
 * is set to light gray.
 */
namespace ACT20MParameterInput.PR3114Observe
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public class FixedProgressBar : ProgressBar
    {
        #region Fields

        private Font mPercentValueFont;
        private int mPercentValue;

        [DllImport("uxtheme.dll")]
        private static extern int SetWindowTheme(IntPtr hWnd,
                                                string appname,
                                                string idlist);

        #endregion

        #region Properties

        public int PercentValue
        {
            get
            {
                return this.mPercentValue;
            }

            set
            {
                this.Value = value;
                this.mPercentValue = value;
                this.UpdateProgressbarString();
            }
        }

        #endregion

        #region Methods

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // This runs after base.OnHandleCreated, so Handle refers to a created window for the
            // native call.
            if (Application.RenderWithVisualStyles)
            {
                SetWindowTheme(this.Handle, "", "");
                this.BackColor = Color.LightGray;
            }
        }

        #endregion

        public FixedProgressBar()
        {
            this.mPercentValueFont = new Font("Microsoft Sans Serif", 8, FontStyle.Regular);
        }

        public void UpdateProgressbarString()
        {
            // Refresh runs first so that the repaint does not cover the text drawn below.
            this.Refresh();

            // Example: Value 30 with Maximum 120 gives 0.25 * 100 = 25; the int cast truncates any
            // fraction.
            var percentage = (int)((double)this.Value / this.Maximum * 100);

            var locationY = (this.Height - this.mPercentValueFont.GetHeight()) / 2F;
            // The vertical position centres the font's line height; the text starts 10 pixels left
            // of the horizontal midpoint.
            var locationX = (this.Width / 2) - 10;

            var point = new PointF(locationX, locationY);
            using (var graph = this.CreateGraphics())
            {
                graph.DrawString(percentage.ToString() + "%", this.mPercentValueFont, Brushes.Black, point);
            }
        }
    }
}
