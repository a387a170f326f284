using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;

namespace OEMFDTContainer.Controls
{
    /// <summary>
    /// Static helper class to provide commonly-used visual functions in all presentations
    /// </summary>
    public static class GuiUtility
    {
        /// <summary>
        /// Gets the measured size of a visual element
        /// </summary>
        /// <param name="control">The visual control to find the desired size for</param>
        /// <returns>The measured size of the control</returns>
        /// <remarks>If the control does not return a desired size when measured, and the control is derived from a type that 
        /// implements 'Width' and 'Height' such as FrameworkElement or UserControl, then the DesiredSize of the control is
        /// set from the bounding rectangle of the user control</remarks>
        public static Size GetDesiredDipSize(UIElement control)
        {
            // We need to ensure that the visual control being accessed has no set values for width and height
            // therefore we store any set values so they can be retreived.

            // We're only interested in the width and height properties so just test for framework elements.
            FrameworkElement frameworkElement = control as FrameworkElement;
            // Stays Size.Empty for elements that are not a FrameworkElement. Its dimensions are
            // negative infinity rather than NaN, so the Math.Max steps below still run but keep
            // the measured value.
            Size setDipSize = Size.Empty;

            if (frameworkElement != null)
            {
                // Save the width and height
                setDipSize = new Size(frameworkElement.Width, frameworkElement.Height);

                // Need to set Width & Height to NaN to get the desired size
                frameworkElement.Width = double.NaN;
                // NaN means Auto, so Measure reports the content's own size rather than the
                // explicit one. The original values are restored before this method returns.
                frameworkElement.Height = double.NaN;
            }

            // Call measure
            Size measuredSize = Size.Empty;

            // Infinite available space lets the element report its unconstrained natural size.
            control.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

            // A zero in either dimension counts as a failed measurement.
            if ((control.DesiredSize.Height > 0) && 
                (control.DesiredSize.Width > 0))
            {
                measuredSize = control.DesiredSize;
            }
            else if (control is UserControl)
            {
                // Measurement has proved unsuccessful to get size - user control, so we'll
                // check for a user set size.
                UserControl userControl = (UserControl)control;

                if (!double.IsNaN(userControl.Width) && !double.IsNaN(userControl.Height))
                {
                    if ((userControl.Width > 0) && (userControl.Height > 0))
                    {
                        measuredSize = new Size(userControl.Width, userControl.Height);
                    }
                }
            }

            // Take any set width and height into account
            if (measuredSize.IsEmpty && !(double.IsNaN(setDipSize.Width) && double.IsNaN(setDipSize.Height)))
            {
                measuredSize = new Size(0, 0);
            }

            if (!double.IsNaN(setDipSize.Width))
            {
                // An explicit size acts as a minimum. A measured 80 x 20 with a set Width of 120
                // gives 120 x 20.
                measuredSize.Width = Math.Max(measuredSize.Width, setDipSize.Width);
            }

            if (!double.IsNaN(setDipSize.Height))
            {
                measuredSize.Height = Math.Max(measuredSize.Height, setDipSize.Height);
            }

            if (frameworkElement != null)
            {
                frameworkElement.Width = setDipSize.Width;
                frameworkElement.Height = setDipSize.Height;
            }


            return measuredSize;
        }

        /// <summary>
        /// Converts DIPs to device size (for control etc.)
        /// </summary>
        /// <param name="size">The size in Device Independent Pixels</param>
        /// <param name="visual">The control to use to gain composition target information</param>
        /// <returns>The size in device pixels, taking the control's display size into account</returns>
        public static System.Drawing.Size DipToDevice(Size size, Visual visual)
        {
            // Get the composition target information for the visual
            CompositionTarget compositionTarget = null;
            
            // This is null when the visual is not connected to a window, for example before it is
            // shown.
            PresentationSource presSource = PresentationSource.FromVisual(visual);
            if (presSource != null)
            {
                compositionTarget = presSource.CompositionTarget;
            }

            if (compositionTarget != null)
            {
                return DipToDevice(size, compositionTarget);
            }
            else
            {
                // Create a transform through a temporary composition target
                using (HwndSource source = new HwndSource(new HwndSourceParameters()))
                {
                    // A temporary window supplies the transform for the system DPI. It is disposed
                    // once the size is converted.
                    compositionTarget = source.CompositionTarget;

                    return DipToDevice(size, compositionTarget);
                }
            }
        }

        /// <summary>
        /// Converts from Device Independent Pixels to Device pixels
        /// </summary>
        /// <param name="size">The size in device independent pixels</param>
        /// <param name="target">The target device information required to perform transformation (such as dots per inch)</param>
        /// <returns>The size converted to device pixels</returns>
        public static System.Drawing.Size DipToDevice(Size size, CompositionTarget target)
        {
            // With no target the size is passed through unscaled.
            if (target != null)
            {
                Vector vector = new Vector(size.Width, size.Height);
                // TransformToDevice scales by DPI / 96. At 144 DPI, 100 x 40 DIPs become 150 x 60
                // pixels.
                vector = target.TransformToDevice.Transform(vector);
                size = new Size(vector.X, vector.Y);
            }

            return GuiUtility.Conert(size);
        }

        /// <summary>
        /// Converts a WPF size to a winforms Size
        /// </summary>
        /// <param name="size">A wpf size to convert</param>
        /// <returns>The converted size</returns>
        public static System.Drawing.Size Conert(Size size)
        {
            // Convert.ToInt32 rounds half to even, so 150.5 gives 150 and 151.5 gives 152. A NaN
            // or infinite size throws OverflowException.
            return new System.Drawing.Size(Convert.ToInt32(size.Width), Convert.ToInt32(size.Height));
        }
    }
}
