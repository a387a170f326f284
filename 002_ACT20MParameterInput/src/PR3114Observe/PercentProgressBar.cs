/*
 * WinForms progress bar that paints itself: user painting is switched on, and a Paint handler
 * draws the bar and a centered percentage label. ValidatedValue clamps its input to the Minimum to
 * Maximum range and stores the fraction used for drawing, so the drawn bar follows values set
 * through it, not through Value directly. By default the bar is filled with a horizontal
 * lime-to-red gradient; when UseGradient is false, it uses themed chunks or plain lime green.
 */
namespace ACT20MParameterInput.PR3114Observe
{
    #region Using Directives

    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    #endregion

    internal class PercentProgressBar : ProgressBar
    {
        #region Fields

        private float mRelativeValue;

        // true if using blue-to-red gradient; otherwise false.
        private bool bUseGradient = true;

        #endregion

        #region Constructors and Destructors

        public PercentProgressBar()
        {
            // With these styles, all drawing happens in the Paint handler that is attached next.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            Paint += this.OnLabelPaint;
        }

        #endregion

        #region Properties

        public int ValidatedValue
        {
            get
            {
                return this.Value;
            }

            set
            {
                // Example: with Minimum 0 and Maximum 200, 250 is clamped to 200 and the stored
                // fraction becomes 1.0, while 50 gives 0.25. The fraction is the value divided by
                // the range width.
                if (value < this.Minimum)
                {
                    value = this.Minimum;
                }
                else if (value > this.Maximum)
                {
                    value = this.Maximum;
                }

                // Calc relative value.
                this.mRelativeValue = (float)value / (this.Maximum - this.Minimum);

                // Value is written only when it changes, but the fraction above is stored either
                // way.
                if (this.Value != value)
                {
                    this.Value = value;
                }
            }
        }

        public bool UseGradient
        {
            get
            {
                return this.bUseGradient;
            }

            set
            {
                this.bUseGradient = value;
            }
        }

        #endregion

        #region Methods

        protected void OnLabelPaint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rect = this.ClientRectangle;

            // Hack to fake pb draw under default .NET 2.0 in Vista.
            if (Application.RenderWithVisualStyles)
            {
                // The themed empty track is drawn first, then the area shrinks by one pixel per
                // side so the bar sits inside its border.
                ProgressBarRenderer.DrawHorizontalBar(g, rect);
                rect.Inflate(-1, -1);
            }

            // Calc size of bar.
            var width = (int)Math.Round(this.mRelativeValue * rect.Width);
            // Example: a fraction of 0.25 over a 200-pixel-wide area gives a bar 50 pixels wide,
            // anchored at the left edge.
            Rectangle barRect = new Rectangle(
                rect.X,   // X         -- upper-left X coordinate of the rectangle.
                rect.Y,   // Y         -- upper-left Y coordinate of the rectangle.
                width,    // Width     -- the rectangle width.
                rect.Height);   // Height    -- the rectangle height.

            // Paint bar using gradient.
            LinearGradientBrush brush;
            if (this.bUseGradient)
            {
                // The gradient spans the whole area, not just the bar, so the colour at a given x
                // stays fixed as the bar grows, and a short bar shows mostly green.
                brush = new LinearGradientBrush(
                    rect,
                    Color.LimeGreen, Color.Red,
                    LinearGradientMode.Horizontal);
                g.FillRectangle(brush, barRect);
            }
            else
            {
                if (Application.RenderWithVisualStyles)
                {
                    ProgressBarRenderer.DrawHorizontalChunks(g, barRect);
                }
                else
                {
                    g.FillRectangle(Brushes.LimeGreen, barRect);
                }
            }

            // Draw text.
            var text = string.Format("{0}%", (int)(this.mRelativeValue * 100));
            using (Font font = SystemFonts.DefaultFont)
            {
                // The label truncates the fraction, so 0.257 shows as 25%.
                SizeF len = g.MeasureString(text, font);
                // Centring uses the full control size rather than the inset rectangle; for
                // example, a 200 by 20 control with text measuring 40 by 13 places the text at
                // (80, 3.5).
                PointF location = new PointF((this.Width - len.Width) / 2, (this.Height - len.Height) / 2);
                g.DrawString(text, font, Brushes.Black, location);
            }
        }

        #endregion
    }
}
