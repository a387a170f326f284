/*
 * Converts a ParameterState into a WPF image for data binding: four states map to GDI+ status
 * bitmaps, which become a BitmapSource through a temporary GDI handle, and any other value gives
 * null. Conversion is one-way.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Gui.Controls
{
    public class StateToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value or any other type returns null, so the bound image shows nothing.
            if (!(value is ParameterState))
            {
                return null;
            }

            var state = (ParameterState)value;
            Bitmap bitmap = null;
            try
            {
                switch (state)
                {
                    case ParameterState.Modified:
                        bitmap = Resources.StatusImages.ValueIsChangedByUser;
                        break;

                    case ParameterState.Refreshing:
                        bitmap = Resources.StatusImages.DynamicValue;
                        break;

                    case ParameterState.Unavailable:
                        bitmap = Resources.StatusImages.InsecureValue;
                        break;

                    case ParameterState.Invalid:
                        bitmap = Resources.StatusImages.InvalidValue;
                        break;
                }

                // States not listed above leave bitmap null and end with a null result.
                if (bitmap != null)
                {
                    // GetHbitmap creates a new GDI object on each call; the inner finally deletes
                    // it even if creating the BitmapSource throws, since the garbage collector
                    // does not free GDI handles.
                    IntPtr hBitmap = bitmap.GetHbitmap();
                    try
                    {
                        return Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                    }
                    finally
                    {
                        DeleteObject(hBitmap);
                    }
                }

                return null;
            }
            finally
            {
                // The Bitmap is disposed after conversion on every path through the try.
                if (bitmap != null)
                {
                    bitmap.Dispose();
                }
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);
    }
}
