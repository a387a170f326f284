/*
 * Draws four status LEDs as shaded ellipses over the picture box image and lets callers set each
 * LED's colour and blink mode. SetStatusColor turns a StatusColors value into a colour and a blink
 * flag for one LED. Each LEDState keeps the target Color and the CurrentColor that is actually
 * painted. A colour change on a steady LED raises ColorChanged, which repaints only that LED's
 * cell, while blinking LEDs change only when UpdateBlinkingLEDs is called. While Connected is
 * false, every LED is drawn grey with a "?" over it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Act20cParameterUI.UiDiagnosis
{
    class StatusPictureBox : PictureBox
    {
        private bool ConnectedBackingField;
        private readonly List<LEDState> LEDStates=new List<LEDState>();
        private readonly Size LEDSize = new Size(14,13);
        private readonly Color LEDBackColor = Color.LightGray;

        public StatusPictureBox()
        {
            // LEDs are numbered 0..3 and each one's list index equals its LEDNr; SetColorForLED
            // relies on this when it indexes by number.
            LEDStates.Add(new LEDState(LEDBackColor, 0));
            LEDStates.Add(new LEDState(LEDBackColor, 1));
            LEDStates.Add(new LEDState(LEDBackColor, 2));
            LEDStates.Add(new LEDState(LEDBackColor, 3));
            foreach (var ledState in LEDStates)
            {
                ledState.ColorChanged += LEDStateColorChanged;
            }
        }

        /// <summary>
        /// Its event-handler signature lets it be attached to a timer tick. Each call flips every
        /// blinking LED between its Color and the grey background, so one full blink takes two
        /// calls. The whole control is then invalidated.
        /// </summary>
        public void UpdateBlinkingLEDs(object sender, EventArgs e)
        {
            foreach (var ledState in LEDStates)
            {
                if (!ledState.Blinking) continue;
                ledState.CurrentColor = ledState.CurrentColor == ledState.Color ? LEDBackColor : ledState.Color;
            }

            Invalidate();
        }

        /// <summary>
        /// Any circleNr outside 0..3 ends in ArgumentOutOfRangeException: values of 4 or more fail
        /// the count check, and negative values fail in the list indexer.
        /// </summary>
        public void SetStatusColor(StatusColors color, int circleNr)
        {
            switch (color)
            {
                case StatusColors.Off:
                    SetColorForLED(LEDBackColor, circleNr, false);
                    break;
                case StatusColors.Green:
                    SetColorForLED(Color.LawnGreen, circleNr, false);
                    break;
                case StatusColors.Red:
                    SetColorForLED(Color.Red, circleNr, false);
                    break;
                case StatusColors.Yellow:
                    SetColorForLED(Color.Gold, circleNr, false);
                    break;
                case StatusColors.GreenBlinking:
                    SetColorForLED(Color.LawnGreen, circleNr, true);
                    break;
                case StatusColors.RedBlinking:
                    SetColorForLED(Color.Red, circleNr, true);
                    break;
                case StatusColors.YellowBlinking:
                    SetColorForLED(Color.Gold, circleNr, true);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("color");
            }
        }

        public bool Connected
        {
            get { return ConnectedBackingField; }
            set
            {
                // Only a real change triggers a repaint.
                if (ConnectedBackingField != value)
                {
                    ConnectedBackingField = value;
                    Invalidate();
                }
            }
        }
        

        private void SetColorForLED(Color color, int ledNr, bool blinking)
        {
            if (ledNr >= LEDStates.Count)
            {
                throw new ArgumentOutOfRangeException("ledNr");
            }

            // Setting Color raises ColorChanged before Blinking is updated, so the handler sees
            // the LED's previous blink flag. For a blinking LED, CurrentColor keeps its old value
            // until the next UpdateBlinkingLEDs toggle.
            LEDStates[ledNr].Color = color;
            if (!blinking)
            {
                LEDStates[ledNr].CurrentColor = color;
            }
            LEDStates[ledNr].Blinking = blinking;
        }

        private void LEDStateColorChanged(object sender, ColorChangedEventArgs args)
        {
            Point location;
            // is this led blinking? if true exit, because the blinking timer handles the redraw 
            if (LEDStates.Any(s => s.LEDNr == args.LEDNr && s.Blinking)) return;

            location = GetLocationForLED(args.LEDNr, LEDSize);
            Invalidate(new Rectangle(location.X, location.Y, LEDSize.Width, LEDSize.Height));
        }

        private Point GetLocationForLED(int ledNumber, Size ledSize)
        {
            // The two columns sit 4 px apart around the horizontal centre. For example, with Width
            // 100, centerX = 50 - 14 - 2 + 2 = 34, so LED 0 is at (34,187), LED 1 at (52,187), LED
            // 2 at (34,206) and LED 3 at (52,206). The first row is fixed at y 187 whatever the
            // control height.
            var centerX = Width / 2 - ledSize.Width-2;
            centerX += 2;
            var x = ledNumber % 2;
            var y = ledNumber / 2;
            return new Point
            {
                X = ((ledSize.Width + 4) * x) + centerX,
                Y = ((ledSize.Height + 6) * y) + 187
            };
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (var ledState in LEDStates)
            {
                var ledLocation = GetLocationForLED(ledState.LEDNr, LEDSize);

                // A white cell slightly larger than the LED is painted over the image first, so
                // the ellipse is drawn on a plain background.
                e.Graphics.FillRectangle(Brushes.White, ledLocation.X - 1, ledLocation.Y - 1, LEDSize.Width + 4,
                    LEDSize.Height + 3);
                using (var path = new GraphicsPath())
                {
                    path.AddEllipse(ledLocation.X, ledLocation.Y, LEDSize.Width, LEDSize.Height);
                    using (
                        var gBrush = new PathGradientBrush(path))
                    {
                        // Moving the white centre 2 px up and to the left gives an off-centre
                        // highlight. The surround colour is the LED's CurrentColor, or grey while
                        // disconnected.
                        gBrush.SetBlendTriangularShape(1f, .5f);
                        gBrush.CenterPoint = new PointF(gBrush.CenterPoint.X - 2, gBrush.CenterPoint.Y - 2);
                        gBrush.CenterColor = Color.White;
                        gBrush.SurroundColors = new[] {Connected ? ledState.CurrentColor : LEDBackColor};
                        e.Graphics.FillEllipse(gBrush, ledLocation.X, ledLocation.Y, LEDSize.Width, LEDSize.Height);
                    }
                }
                e.Graphics.DrawEllipse(Pens.Black, ledLocation.X, ledLocation.Y, LEDSize.Width, LEDSize.Height);
                if (!Connected)
                {
                    using (
                        var font = new Font(FontFamily.GenericSerif, 8f, FontStyle.Bold)
                        )
                    {
                        TextRenderer.DrawText(e.Graphics, "?", font,
                            new Point(ledLocation.X + 1, ledLocation.Y), Color.Black);
                    }
                }
            }
        }

        private class LEDState
        {
            /// <summary>
            /// Only a change to Color raises ColorChanged. Assigning the same colour again raises
            /// nothing.
            /// </summary>
            private Color ColorBackingFiled;
            private Color CurrentColorBackingFiled;
            public event ColorChangedEvent ColorChanged;

            public LEDState(Color color, int ledNr)
            {
                ColorBackingFiled = color;
                CurrentColorBackingFiled = color;
                LEDNr = ledNr;
            }

            public Color Color
            {
                get { return ColorBackingFiled; }
                set
                {
                    if (ColorBackingFiled != value)
                    {
                        ColorBackingFiled = value;
                        OnColorChanged(LEDNr);
                    }
                }
            }

            public Color CurrentColor
            {
                get { return CurrentColorBackingFiled; }
                // This setter raises no event, so code that toggles CurrentColor must call
                // Invalidate itself, as UpdateBlinkingLEDs does.
                set { CurrentColorBackingFiled = value; }
            }

            public int LEDNr { get; private set; }

            public bool Blinking { get; set; }

            private void OnColorChanged(int ledNr)
            {
                var handler = ColorChanged;
                if (handler != null)
                {
                    handler(this, new ColorChangedEventArgs(ledNr));
                }
            }

            /// <summary>
            /// The handler receives the LED number in the event args, which LEDStateColorChanged
            /// uses to find the LED and the cell to invalidate.
            /// </summary>
            internal delegate void ColorChangedEvent(object sender, ColorChangedEventArgs args);
        }

        private class ColorChangedEventArgs
        {
            public ColorChangedEventArgs(int ledNr)
            {
                LEDNr = ledNr;
            }

            public int LEDNr { get; private set; }
        }

        /// <summary>
        /// Each colour has a steady and a blinking variant. Off is the grey background colour and
        /// never blinks.
        /// </summary>
        public enum StatusColors
        {
            Off,
            Green,
            Red,
            Yellow,
            GreenBlinking,
            RedBlinking,
            YellowBlinking
        }
    }
}
