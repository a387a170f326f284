namespace Act20cParameterUI.Controls.PercentProgressBar
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Drawing.Drawing2D;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Provides a progress bar with a visible percentage value.
    /// </summary>
    public class CustomPercentProgressBar : ProgressBar
    {
        /// <summary>
        /// Relative value within the range [0,1].
        /// </summary>
        private float RelativeValue;

        /// <summary>
        /// Initializes a new instance of the custom progress bar and sets defaults.
        /// </summary>
        public CustomPercentProgressBar()
        {
            // UserPaint makes the control raise Paint so OnLabelPaint draws the whole bar.
            // AllPaintingInWmPaint skips the separate background erase, which avoids flicker.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);

            Paint += this.OnLabelPaint;
        }

        /// <summary>
        /// Sets or gets the validated value of the progress bar.
        /// </summary>
        /// <remarks>
        /// Validates the value against the minumum and maximum value.
        /// Sets value to minum or maximum value if value is less/greater minimum/maximum.
        /// Sets the <see cref="ProgressBar.Value"/> to the validated value.
        /// </remarks>
        public int ValidatedValue
        {
            get
            {
                return this.Value;
            }
            set
            {
                // Clamped first because ProgressBar.Value throws outside Minimum..Maximum.
                if (value < this.Minimum)
                {
                    value = this.Minimum;
                }
                else if (value > this.Maximum)
                {
                    value = this.Maximum;
                }

                // Painting reads RelativeValue, not Value, so setting ProgressBar.Value directly
                // leaves the drawn fill and percentage text unchanged.
                if (this.Value != value)
                {
                    // With Minimum 0 and Maximum 100, a value of 40 gives 0.4.
                    this.RelativeValue = (float)value / (float)(this.Maximum - this.Minimum);
                    this.Value = value;
                }
            }
        }

        /// <summary>
        /// Backing field for property <see cref="UseGradient"/>.
        /// </summary>
        private bool UseGradientBackingField = true;

        /// <summary>
        /// Gets or sets gradient drawing mode.
        /// </summary>
        public bool UseGradient
        {
            get
            {
                return this.UseGradientBackingField;
            }

            set
            {
                this.UseGradientBackingField = value;
            }
        }

        #region Eventhandler
        /// <summary>
        /// Custom paint for percentage text.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An <see cref="PaintEventArgs"/> that contains the event data.</param>
        protected void OnLabelPaint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics; 
            Rectangle rect = this.ClientRectangle;

            if (Application.RenderWithVisualStyles)
            {
                ProgressBarRenderer.DrawHorizontalBar(g, rect);
                // Shrinks one pixel on each side so the fill stays inside the frame drawn by the
                // renderer.
                rect.Inflate(-1, -1);
            }

            // For example, 0.4 of a 204 pixel wide rectangle is 81.6, which rounds to 82 pixels.
            int width = (int)Math.Round(this.RelativeValue * rect.Width);
            Rectangle filledRect = new Rectangle(rect.X, rect.Y, width, rect.Height);
            if (this.UseGradientBackingField)
            {
                // The brush spans the full rectangle rather than the filled part, so a given
                // position always has the same colour. A half-full bar shows green fading only to
                // the middle shade.
                using (LinearGradientBrush lgbr = new LinearGradientBrush(rect, Color.LimeGreen, Color.Red, LinearGradientMode.Horizontal))
                {
                    g.FillRectangle(lgbr, filledRect);
                }
            }
            else if (Application.RenderWithVisualStyles)
            {
                ProgressBarRenderer.DrawHorizontalChunks(g, filledRect);
            }
            else
            {
                g.FillRectangle(Brushes.LimeGreen, filledRect);
            }

            // Rounded to whole percent, so 0.456 is shown as "46%".
            string text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}%", (int)Math.Round(this.RelativeValue * 100));
            using (Font font = SystemFonts.DefaultFont)
            {
                SizeF sizeF = g.MeasureString(text, font);
                // Centred on the whole control, not on the inflated rectangle.
                PointF point = new PointF(((this.Width - sizeF.Width) / 2), ((this.Height - sizeF.Height) / 2));
                g.DrawString(text, font, Brushes.Black, point);
            }
        }
        #endregion
    }
}
