/*
 * Converts WPF device-independent points, sizes and rectangles to GDI pixel values and back, using
 * extension methods that multiply or divide by one scale per axis. The static constructor reads
 * both scales once, and every later call shares them. When the process reports DPI awareness, each
 * scale is the larger of two estimates: physical over logical desktop resolution from GDI device
 * caps, and the WPF system DPI divided by 96. Otherwise both scales are 1 and conversions only
 * round.
 */
using System;
using System.Drawing;
using System.Linq;
using WPoint = System.Windows.Point;
using WSize = System.Windows.Size;
using WRect = System.Windows.Rect;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using System.Runtime.InteropServices;
using System.Windows;
using System.Reflection;

namespace Cynorix.FrameComponent.Utilities
{
    public static class GuiConverter
    {
        public static Point DipToPixel(this WPoint point)
        {
            return new Point(DipToPixelX(point.X), DipToPixelY(point.Y));
        }

        public static Size DipToPixel(this WSize size)
        {
            return new Size(DipToPixelX(size.Width), DipToPixelY(size.Height));
        }

        public static WRect PixelToDip(this Rectangle rect)
        {
            return new WRect(PixelToDip(rect.Location), PixelToDip(rect.Size));
        }

        public static WPoint PixelToDip(this Point point)
        {
            return new WPoint(PixelToDipX(point.X), PixelToDipY(point.Y));
        }

        public static WSize PixelToDip(this Size size)
        {
            return new WSize(PixelToDipX(size.Width), PixelToDipY(size.Height));
        }

        #region Ending APIs
       
        static GuiConverter()
        {
            if (IsProcessDPIAware())
            {
                Vector scale = GetDpiScale();
                _dpiScaleX = scale.X;
                _dpiScaleY = scale.Y;
            }
            else
            {
                _dpiScaleX = _dpiScaleY = 1d;
            }
        }

        [DllImport("User32.dll")]
        public static extern bool IsProcessDPIAware(); 

        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);
        private enum DeviceCap
        {
            HORZRES = 8,
            VERTRES = 10,
            LOGPIXELSX = 88,
            LOGPIXELSY = 90,

            DESKTOPVERTRES = 117,
            DESKTOPHORZRES = 118,
        }

        private static readonly double _dpiScaleX;
        private static readonly double _dpiScaleY;

        private static Vector GetDpiScale()
        {
            Vector scaling1 = GetDpiScaleFromDeviceCaps();
            Vector scaling2 = GetDpiScaleFromSystemParameters();

            // Taking the maximum per axis lets either source raise the scale. If a reflection
            // lookup finds no property it leaves 0, and the other source then outvotes it; for
            // example, device caps 1.0 and system DPI 1.25 give 1.25.
            return new Vector(Math.Max(scaling1.X, scaling2.X), Math.Max(scaling1.Y, scaling2.Y));
        }

        private static Vector GetDpiScaleFromSystemParameters()
        {
            double dpiScaleY = 0;
            // The DPI is read by reflection from non-public static properties of SystemParameters.
            // If the property is not found, the Y scale stays 0.
            PropertyInfo dpiPropInfoY = typeof(SystemParameters).GetProperty("Dpi", BindingFlags.NonPublic | BindingFlags.Static);
            if (dpiPropInfoY != null)
                dpiScaleY = ((int)dpiPropInfoY.GetValue(null, null)) / (96f);

            // X starts as the Y value, so a missing DpiX property still gives a square scale; for
            // example, Dpi 144 alone gives 1.5 on both axes.
            double dpiScaleX = dpiScaleY;
            PropertyInfo dpiPropInfoX = typeof(SystemParameters).GetProperty("DpiX", BindingFlags.NonPublic | BindingFlags.Static);
            if (dpiPropInfoX != null)
                dpiScaleX = ((int)dpiPropInfoX.GetValue(null, null)) / (96f);

            return new Vector(dpiScaleX, dpiScaleY);
        }

        private static Vector GetDpiScaleFromDeviceCaps()
        {
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                IntPtr desktop = g.GetHdc();
                double ScalingFactorX = GetScalingFactorX(desktop);
                double ScalingFactorY = GetScalingFactorY(desktop);

                return new Vector(ScalingFactorX, ScalingFactorY);
            }
        }

        private static double GetScalingFactorX(IntPtr desktop)
        {
            // The scale is the physical desktop width divided by the logical width; for example,
            // 2880 physical over 1920 logical pixels is 1.5.
            int LogicalScreenWidth = GetDeviceCaps(desktop, (int)DeviceCap.HORZRES);
            return ((double)GetDeviceCaps(desktop, (int)DeviceCap.DESKTOPHORZRES) / (double)LogicalScreenWidth);
        }

        private static double GetScalingFactorY(IntPtr desktop)
        {
            int LogicalScreenHeight = GetDeviceCaps(desktop, (int)DeviceCap.VERTRES);
            return ((double)GetDeviceCaps(desktop, (int)DeviceCap.DESKTOPVERTRES) / (double)LogicalScreenHeight);
        }

        private static int DipToPixelX(double pos)
        {
            // Convert.ToInt32 rounds to the nearest integer with ties to even, so at scale 1.5 a
            // value of 10.5 DIP becomes 15.75 and then 16 pixels.
            return Convert.ToInt32(pos * _dpiScaleX);
        }
        private static int DipToPixelY(double pos)
        {
            return Convert.ToInt32(pos * _dpiScaleY);
        }
        private static double PixelToDipX(int pos)
        {
            // The quotient is rounded to a whole number before it is widened back to double, so at
            // scale 1.5 a value of 25 pixels becomes 16.67 and then 17 DIP.
            return Convert.ToInt32(pos / _dpiScaleX);
        }
        private static double PixelToDipY(int pos)
        {
            return Convert.ToInt32(pos / _dpiScaleY);
        }

        #endregion
    }
}
