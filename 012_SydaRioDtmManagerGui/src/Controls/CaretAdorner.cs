using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace SydaRio.DtmManager.Gui.Controls
{
    /// <summary>
    /// Adorner drawing a blinking caret and the text selection over an element.
    /// </summary>
    public class CaretAdorner : Adorner
    {
        #region Private Class

        /// <summary>
        /// Visual element on which the caret is drawn.
        /// </summary>
        private class CaretSubElement : UIElement
        {
            /// <summary>
            /// Called to implement the hit testing of visual objects. Used in this case to
            /// not implement any hit testing.
            /// </summary>
            /// <param name="hitTestParameters">Information about how to perform the hit testing.</param>
            /// <returns>Always null, no hit testing is performed on the caret.</returns>
            protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters)
            {
                // The caret is drawn over the text; returning null lets mouse input pass through
                // to the adorned element.
                return null;
            }

            /// <summary>
            /// When overridden in a derived class, performs the rendering of this UIElement. Used in
            /// this case to draw the new position of the caret.
            /// </summary>
            /// <param name="drawingContext">The context used for rendering. N.B.: this object should be managed by your code.</param>
            protected override void OnRender(DrawingContext drawingContext)
            {
                // The sub-element keeps no state. Brush and rectangle live in the adorner, which
                // is its visual parent through AddVisualChild.
                CaretAdorner adorner = VisualTreeHelper.GetParent(this) as CaretAdorner;

                if (adorner != null)
                {
                    adorner.OnRenderCaretSubElement(drawingContext);
                }
            }
        }
        #endregion

        #region P/Invoke Fields - The Nice Part

        /// <summary>
        /// Get the caret blink time.
        /// </summary>
        /// <returns>Returns the caret blink time.</returns>
        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = false)]
        private static extern uint GetCaretBlinkTime();
        #endregion

        #region Private Fields

        /// <summary>
        /// Specifies whether the caret must blink.
        /// </summary>
        private readonly bool _isBlinkEnabled;

        /// <summary>
        /// Caret on/off visual part.
        /// </summary>
        private readonly CaretSubElement _caretElement;

        /// <summary>
        /// This view.
        /// </summary>
        private readonly Visual _view;

        /// <summary>
        /// Caret draw rectangle
        /// </summary>
        private Rect _caretRect;

        /// <summary>
        /// Selection geometry
        /// </summary>
        private Geometry _selection;

        /// <summary>
        /// Adorner layer
        /// </summary>
        private AdornerLayer _adornerLayer;

        /// <summary>
        /// Caret brush
        /// </summary>
        private Brush _caretBrush;

        /// <summary>
        /// Caret blink animation clock
        /// </summary>
        private AnimationClock _blinkAnimationClock;

        /// <summary>
        /// Selection brush
        /// </summary>
        private Brush _selectionBrush;
        #endregion

        #region Public Methods

        /// <summary>
        /// Main class constructor.
        /// </summary>
        /// <param name="adornedElement">Adorned element.</param>
        public CaretAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            // Blinking is always enabled; the blink time itself is still read from the system on
            // every Update.
            _isBlinkEnabled = true;
            _caretElement = new CaretSubElement();
            _caretElement.ClipToBounds = false;
            _caretElement.SnapsToDevicePixels = true;
            // This makes the adorner the caret's visual parent. VisualChildrenCount and
            // GetVisualChild must keep reporting exactly this one child at index 0. Only this
            // child carries the blink animation, so the selection drawn by the adorner itself does
            // not blink.
            AddVisualChild(_caretElement);
            _view = adornedElement;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the number of child visual objects within this parent visual object.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get
            {
                if (_caretElement == null)
                {
                    return 0;
                }

                return 1;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Attach caret to the adorned element.
        /// </summary>
        private void Attach()
        {
            if (_view == null)
            {
                return;
            }

            // The layer is looked up on every Update, not in the constructor, because the element
            // may not be in a visual tree yet or may move to a tree with another layer.
            AdornerLayer currentAdornerLayer = AdornerLayer.GetAdornerLayer(_view);

            if (currentAdornerLayer != null)
            {
                if (_adornerLayer == null)
                {
                    currentAdornerLayer.Add(this);
                    _adornerLayer = currentAdornerLayer;
                }
                else if (!Equals(_adornerLayer, currentAdornerLayer))
                {
                    // When the adorner moves to a different layer, it leaves the old one before
                    // joining the new, so it is never in two layers.
                    _adornerLayer.Remove(this);
                    _adornerLayer = currentAdornerLayer;
                    _adornerLayer.Add(this);
                }
            }
            else
            {
                if (_adornerLayer != null)
                {
                    // With no layer left, for example after the element leaves its tree, the
                    // adorner drops out of the old layer.
                    _adornerLayer.Remove(this);
                    _adornerLayer = null;
                }
            }
        }

        /// <summary>
        /// Update caret visual.
        /// </summary>
        /// <param name="visible">Visibility.</param>
        /// <param name="rectangle">Caret bounds.</param>
        /// <param name="selection">Selection geometry.</param>
        /// <param name="background">View background.</param>
        /// <param name="caretBrush">Caret brush.</param>
        /// <param name="selectionBrush">Selection brush.</param>
        /// <param name="selectionOpacity">Selection opacity</param>
        public void Update(bool visible, Rect rectangle, Geometry selection, Brush background, Brush caretBrush, Brush selectionBrush, double selectionOpacity)
        {
            _caretRect = rectangle;
            _selection = selection;

            if (caretBrush != null)
            {
                // Cloned so that the Freeze below does not affect the caller's brush.
                _caretBrush = caretBrush.Clone();
            }
            else
            {
                // A non-solid background has no single colour, so the system window colour is the
                // base to invert.
                Color viewBackColor = SystemColors.WindowColor;

                if (background is SolidColorBrush)
                {
                    viewBackColor = ((SolidColorBrush)background).Color;
                }

                byte r;
                byte g;
                byte b;

                unchecked
                {
                    // ~ widens the byte to int; the cast keeps the low 8 bits, and unchecked stops
                    // a checked build from throwing. Example: R 0x20 becomes 0xDF, and white
                    // becomes black.
                    r = (byte)~viewBackColor.R;
                    g = (byte)~viewBackColor.G;
                    b = (byte)~viewBackColor.B;
                }

                _caretBrush = new SolidColorBrush(Color.FromArgb((byte)0xFF, r, g, b));

                //The caret draws the color of the background using the subtraction blending mode
                //We emulate this by making it transparent so that the 
                //background color is used instead. 
                //If the caret is a line we leave it opaque so that they keep their
                //visibility, while if it is a rectangle i.e. overstrike caret we emulate
                //the subtractive blending mode as well.
                if (_caretRect.Width >= 2)
                {
                    _caretBrush.Opacity = 0.4;
                }
                else
                {
                    _caretBrush.Opacity = 1.0;
                }
            }

            // A frozen brush can no longer change, so rendering does not have to watch it for
            // changes.
            _caretBrush.Freeze();

            if (selectionBrush != null)
            {
                // Cloned first, because setting Opacity on the caller's brush would alter it, and
                // would throw if that brush is frozen.
                _selectionBrush = selectionBrush.Clone();
                _selectionBrush.Opacity = selectionOpacity;
            }
            else
            {
                _selectionBrush = new SolidColorBrush(SystemColors.HighlightColor);
                _selectionBrush.Opacity = selectionOpacity;
            }

            _selectionBrush.Freeze();

            Attach();

            InvalidateVisual();
            // positionChanged is always true here, so each Update restarts the blink with the
            // caret shown.
            SetBlinkAnimation(visible, true);
            _caretElement.InvalidateVisual();
        }

        /// <summary>
        /// Overrides System.Windows.Media.Visual.GetVisualChild, and returns a child at the specified
        /// index from a collection of child elements.
        /// </summary>
        /// <param name="index">The zero-based index of the requested child element in the collection.</param>
        /// <returns>The requested child element. This should not return null;
        /// if the provided index is out of range, an exception is thrown.</returns>
        protected override Visual GetVisualChild(int index)
        {
            if (index != 0)
            {
                // Only one child exists, matching VisualChildrenCount.
                throw new ArgumentOutOfRangeException("index");
            }

            return _caretElement;
        }

        /// <summary>
        /// Called to implement the hit testing of visual objects. Used in this case to
        /// not implement any hit testing.
        /// </summary>
        /// <param name="hitTestParameters">Information about how to perform the hit testing.</param>
        /// <returns>Always null, no hit testing is performed on the caret.</returns>
        protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters)
        {
            // Selection and caret ignore the mouse, so clicks go to the adorned element.
            return null;
        }

        /// <summary>
        /// Set caret blink animation.
        /// </summary>
        /// <param name="visible">Visibility.</param>
        /// <param name="positionChanged">Did position changed?</param>
        private void SetBlinkAnimation(bool visible, bool positionChanged)
        {
            // Hidden rather than Collapsed keeps the caret arranged, so showing it again needs no
            // new layout.
            _caretElement.Visibility = visible ? Visibility.Visible : Visibility.Hidden;

            if (!_isBlinkEnabled)
            {
                return;
            }

            // GetCaretBlinkTime returns INFINITE (0xFFFFFFFF) when blinking is turned off. The
            // cast gives -1, which takes the non-blinking branch below, as does 0 on failure.
            int caretBlinkTimeInMs = (int)GetCaretBlinkTime();

            if (caretBlinkTimeInMs > 0)
            {
                // A full cycle is on plus off. Example: a 530 ms blink time gives a 1060 ms
                // period, opaque for the first 530 ms and transparent for the rest.
                Duration blinkDuration = new Duration(TimeSpan.FromMilliseconds(caretBlinkTimeInMs * 2.0));

                //Recreate the clock only if the blink time has changed
                if (_blinkAnimationClock == null || _blinkAnimationClock.Timeline.Duration != blinkDuration)
                {
                    DoubleAnimationUsingKeyFrames blinkAnimation = new DoubleAnimationUsingKeyFrames();
                    // A null BeginTime keeps the clock from starting on its own; it is started
                    // through Controller.Begin.
                    blinkAnimation.BeginTime = null;
                    blinkAnimation.RepeatBehavior = RepeatBehavior.Forever;
                    blinkAnimation.KeyFrames.Add(new DiscreteDoubleKeyFrame(1.0, KeyTime.FromPercent(0.0)));
                    blinkAnimation.KeyFrames.Add(new DiscreteDoubleKeyFrame(0.0, KeyTime.FromPercent(0.5)));
                    blinkAnimation.Duration = blinkDuration;
                    _blinkAnimationClock = blinkAnimation.CreateClock();

                    if (_blinkAnimationClock.Controller != null)
                    {
                        _blinkAnimationClock.Controller.Begin();
                    }

                    // The clock animates only the caret element's Opacity, which combines with the
                    // brush's own opacity.
                    _caretElement.ApplyAnimationClock(OpacityProperty, _blinkAnimationClock);
                }
            }
            else
            {
                if (_blinkAnimationClock != null)
                {
                    // With blinking turned off, the animation is removed so Opacity returns to its
                    // base value and the caret stays lit.
                    _caretElement.ApplyAnimationClock(OpacityProperty, null);
                    _blinkAnimationClock = null;
                }
            }

            if (_blinkAnimationClock != null)
            {
                // The blink restarts when the caret is shown after a stop, or when it has moved,
                // so it appears at once at its new place.
                if (visible && (_blinkAnimationClock.CurrentState != ClockState.Active || positionChanged))
                {
                    if (_blinkAnimationClock.Controller != null)
                    {
                        _blinkAnimationClock.Controller.Begin();
                    }
                }
                else if (!visible && _blinkAnimationClock.Controller != null)
                {
                    _blinkAnimationClock.Controller.Stop();
                }
            }
        }

        /// <summary>
        /// Render the sub element
        /// </summary>
        /// <param name="drawingContext">The drawing context</param>
        private void OnRenderCaretSubElement(DrawingContext drawingContext)
        {
            if (_caretBrush != null)
            {
                // This uses the same 2-unit threshold as Update. Wider rectangles are block
                // carets; narrower ones become a line as thick as the rectangle.
                if (_caretRect.Width >= 2)
                {
                    drawingContext.DrawRectangle(_caretBrush, null, _caretRect);
                }
                else
                {
                    Pen drawingPen = new Pen(_caretBrush, _caretRect.Width);

                    double halfThickness = drawingPen.Thickness / 2;
                    GuidelineSet guidelineSet = new GuidelineSet();
                    // Guidelines offset by half the pen width snap the line edges to device
                    // pixels, so a thin caret is not blurred across two pixels.
                    guidelineSet.GuidelinesX.Add(_caretRect.Left + halfThickness);
                    guidelineSet.GuidelinesX.Add(_caretRect.Right + halfThickness);
                    guidelineSet.GuidelinesY.Add(_caretRect.Top + halfThickness);
                    guidelineSet.GuidelinesY.Add(_caretRect.Bottom + halfThickness);

                    drawingContext.PushGuidelineSet(guidelineSet);
                    // The line runs down the rectangle's left edge, centred on it.
                    drawingContext.DrawLine(new Pen(_caretBrush, _caretRect.Width), _caretRect.TopLeft, _caretRect.BottomLeft);
                    drawingContext.Pop();
                }
            }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Implements AdornerPanel.ArrangeOverride.
        /// </summary>
        /// <param name="availableSize">Available size.</param>
        /// <returns>Element size.</returns>
        protected override Size ArrangeOverride(Size availableSize)
        {
            // The caret element fills the adorner from its origin, so _caretRect is used unchanged
            // in the adorned element's coordinates.
            _caretElement.Arrange(new Rect(new Point(), availableSize));
            return availableSize;
        }

        /// <summary>
        /// Implements AdornerPanel.MeasureOverride.
        /// </summary>
        /// <param name="availableSize">Available size.</param>
        /// <returns>Element desired size.</returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            base.MeasureOverride(availableSize);
            _caretElement.InvalidateVisual();

            // WPF rejects an infinite desired size from MeasureOverride, so an unbounded axis is
            // reported as a large finite value instead.
            return new Size(
                double.IsInfinity(availableSize.Width) ? Double.MaxValue / 2 : availableSize.Width,
                double.IsInfinity(availableSize.Height) ? Double.MaxValue / 2 : availableSize.Height);
        }

        /// <summary>
        /// Render the text selection.
        /// </summary>
        /// <param name="drawingContext">The drawing context</param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            // A null geometry means nothing is selected. Only the selection is drawn here; the
            // caret is drawn by the child element.
            if (_selection != null && _selectionBrush != null)
            {
                drawingContext.DrawGeometry(_selectionBrush, null, _selection);
            }
        }
        #endregion
    }
}
